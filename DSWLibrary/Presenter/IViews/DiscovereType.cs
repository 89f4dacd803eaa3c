namespace Telerik.OpenAccess.DSW.Presenter.IViews
{
    /// <summary>
    /// How the entities of the DAL are discovered.
    /// </summary>
    public enum DiscovereType
    {
        ByModel
    }
}
