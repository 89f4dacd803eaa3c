namespace Telerik.OpenAccess.DSW.Providers.Results.ResultFile
{
    /// <summary>
    /// A generated file and its content.
    /// </summary>
    public class ProviderResultFile : IProviderResultFile
    {
        private string content;

        public ProviderResultFile(string content)
        {
            this.content = content;
        }

        public string Content
        {
            get { return content; }
        }
    }
}
