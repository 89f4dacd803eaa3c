using Telerik.OpenAccess.DSW.Core.ProjectDependency;

namespace Telerik.OpenAccess.DSW.Presenter.CustomDataSource
{
    /// <summary>
    /// A project as the project pickers and menus list it.
    /// </summary>
    public class CustomerDalPickerSource
    {
        private IVsObject vsObject;

        public CustomerDalPickerSource(IVsObject vsObject)
        {
            this.vsObject = vsObject;
        }

        /// <summary>
        /// The caption shown for the project: its name.
        /// </summary>
        public string Title
        {
            get { return vsObject.Name; }
        }

        public IVsObject VsObject
        {
            get { return vsObject; }
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
