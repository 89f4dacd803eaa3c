namespace Telerik.OpenAccess.DSW.Providers.Results.ResultFile
{
    /// <summary>
    /// A generated file.
    /// </summary>
    public interface IProviderResultFile
    {
        string Content { get; }
    }
}
