namespace Telerik.OpenAccess.DSW.Providers.Parameters
{
    /// <summary>
    /// The name and namespace of the service to generate.
    /// </summary>
    public interface IProviderParameter
    {
        string Name { get; set; }

        string NameSpace { get; set; }
    }
}
