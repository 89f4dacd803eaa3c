/*
 * Third wizard step: the user picks one of the registered service captions and may mark that a
 * Silverlight 3 client consumes the service. Moving on is refused until a caption is chosen; then
 * the output and finish forms are created and put in slots 3 and 4 of the wizard's form list.
 */
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ServicesRegisteration;

namespace DSWAddIn
{
    /// <summary>
    /// Third step: the kind of data service to generate.
    /// </summary>
    public class DataServicePicker : FormBase
    {
        private IDAL dal;
        private WizardStepsHelper helper;
        private ListBox providerList = new ListBox { Height = 100 };
        private CheckBox consumeWithSL3 = new CheckBox { Text = "The service is consumed by a Silverlight 3 application", AutoSize = true };

        public DataServicePicker(IDAL dal, WizardStepsHelper helper)
        {
            this.dal = dal;
            this.helper = helper;
            Name = "DataServicePickerForm";
            Text = "Data service";

            // The list holds the captions of RegisteredPrimaryServices.Services, so the chosen
            // string can be handed back to RegisteredPrimaryServices.CreateProvider by FinishForm.
            providerList.Items.AddRange(RegisteredPrimaryServices.Services.ToArray());
            AddField("Data service to generate:", providerList, 10);
            consumeWithSL3.SetBounds(10, 140, 400, 24);
            Controls.Add(consumeWithSL3);
        }

        /// <summary>
        /// The caption of the chosen service.
        /// </summary>
        public string ProviderListSelectedValue
        {
            get { return providerList.SelectedItem as string; }
            set { providerList.SelectedItem = value; }
        }

        public bool ConsumeWithSL3Application
        {
            // FinishForm reads this to decide whether to write clientaccesspolicy.xml into the web
            // project.
            get { return consumeWithSL3.Checked; }
            set { consumeWithSL3.Checked = value; }
        }

        public override bool NavigateToNextScreen()
        {
            if (ProviderListSelectedValue == null)
            {
                MessageBox.Show("Please choose the data service to generate.", "Data Services Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Both last steps are made here: the quick path goes from this step straight to the finish.
            helper.OutputGeneratorForm = new OutputGenerator(helper);
            helper.WizardForms[3] = helper.OutputGeneratorForm;
            // FinishForm gets the same IDAL that the earlier steps filled with the copied assembly
            // path and the model's entities.
            helper.FinishFormInstance = new FinishForm(dal, helper);
            helper.WizardForms[4] = helper.FinishFormInstance;
            return base.NavigateToNextScreen();
        }
    }
}
