namespace Telerik.OpenAccess.DSW.Providers.ConfigEditor
{
    /// <summary>
    /// Edits the output project's configuration file for a provider's service.
    /// </summary>
    public abstract class ConfigEditorTypeBase
    {
        private IConfigurableProvider provider;

        protected ConfigEditorTypeBase(IConfigurableProvider provider)
        {
            this.provider = provider;
        }

        public IConfigurableProvider Provider
        {
            get { return provider; }
        }

        /// <summary>
        /// Edits the configuration file at configFilePath; dalConfigFilePath is the DAL project's.
        /// </summary>
        public abstract void Edit(string configFilePath, string dalConfigFilePath);
    }
}
