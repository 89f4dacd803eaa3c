/*
 * Lets the user pick the two projects the wizard works on: the project whose built assembly holds
 * the domain model, and the web project that receives the generated service. The constructor sorts
 * the solution's items between the two drop-downs with Connect.IsOutputProject, so each item lands
 * in exactly one list. Moving on builds the DAL project and copies its output through IDAL, then
 * creates the domain-model step from the choices and stores it in the helper and in slot 1 of the
 * wizard's form list.
 */
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Presenter.CustomDataSource;

namespace DSWAddIn
{
    /// <summary>
    /// First step: the DAL project to read and the web project to generate into.
    /// </summary>
    public class CustomerDALPicker : FormBase
    {
        private IDAL dal;
        private WizardStepsHelper helper;
        private IAddin addin;
        private ComboBox inputProjects = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox outputProjects = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public CustomerDALPicker(IDAL dal, IVSSolution solution, WizardStepsHelper helper, IAddin addin)
        {
            this.dal = dal;
            this.helper = helper;
            this.addin = addin;
            Name = "CustomerDALPicker";
            Text = "Projects";

            foreach (IVsObject item in solution.Items)
            {
                // Web projects take the service; the others are the candidate DALs.
                if (Connect.IsOutputProject(item))
                {
                    outputProjects.Items.Add(new CustomerDalPickerSource(item));
                }
                else
                {
                    inputProjects.Items.Add(new CustomerDalPickerSource(item));
                }
            }
            AddField("Project that holds the domain model (DAL):", inputProjects, 10);
            AddField("Web project to generate the data service into:", outputProjects, 70);
        }

        /// <summary>
        /// The DAL project.
        /// </summary>
        public CustomerDalPickerSource SelectedInputProject
        {
            get { return inputProjects.SelectedItem as CustomerDalPickerSource; }
            set { Select(inputProjects, value); }
        }

        /// <summary>
        /// The project the service is generated into.
        /// </summary>
        public CustomerDalPickerSource SelectedOutputProject
        {
            get { return outputProjects.SelectedItem as CustomerDalPickerSource; }
            set { Select(outputProjects, value); }
        }

        public override bool NavigateToNextScreen()
        {
            if (SelectedInputProject == null || SelectedOutputProject == null)
            {
                MessageBox.Show("Please choose the DAL project and the web project.", "Data Services Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // The DAL is built and copied before its models are read.
            VsProject inputProject = (VsProject)SelectedInputProject.VsObject;
            inputProject.Build();
            // The DiscovererChooser constructor loads its models from dal.TempPath, which this
            // call sets, so it must run before that form is created.
            dal.CreateTempDal(inputProject.OutputFilePath);

            helper.DiscovererChooserForm = new DiscovererChooser(dal, SelectedOutputProject.VsObject, inputProject, helper, addin);
            // The next form is made anew on each forward move, so coming back here and going on
            // again throws away choices made on the later step.
            helper.WizardForms[1] = helper.DiscovererChooserForm;
            return base.NavigateToNextScreen();
        }

        /// <summary>
        /// Selects the listed project the source stands for.
        /// </summary>
        private static void Select(ComboBox projects, CustomerDalPickerSource source)
        {
            // Matching goes by the wrapped VsObject, so a different CustomerDalPickerSource for
            // the same project still selects the listed entry; a null or unlisted source leaves
            // the current choice as it was.
            foreach (CustomerDalPickerSource item in projects.Items)
            {
                if (source != null && item.VsObject == source.VsObject)
                {
                    projects.SelectedItem = item;
                }
            }
        }
    }
}
