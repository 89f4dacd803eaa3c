/*
 * Holds the wizard's step forms in one shared object so each step can reach the others. Connect
 * sets the DAL picker and discoverer chooser steps and assigns LoadedFormsNames, then reads
 * DataServicePickerForm and FinishFormInstance while advancing with NavigateToNextScreen.
 * WizardForms lists the steps as FormBase in a fixed order.
 */
using System.Collections.Generic;

namespace DSWAddIn
{
    public class WizardStepsHelper
    {

        private CustomerDALPicker customerDALPickerFrom = null;

        private DiscovererChooser discovererChooserForm = null;

        private DataServicePicker dataServicePickerForm = null;

        private OutputGenerator outputGeneratorForm = null;

        private FinishForm finishFormInstance = null;

        private List<FormBase> wizardForms = null;

        private List<string> loadedFormsNames = null;

        public List<FormBase> WizardForms
        {
            get
            {
                if (wizardForms == null)
                {
                    // The list is built once, from the step properties as they stand at the first
                    // get, in order from DAL picker to finish form. Any step still null then stays
                    // null in the list. Later property assignments don't change the list until
                    // InitializeSteps or the setter replaces it.
                    wizardForms = new List<FormBase> { CustomerDALPickerFrom, DiscovererChooserForm, DataServicePickerForm, OutputGeneratorForm, FinishFormInstance };
                }
                return wizardForms;
            }
            set
            {
                wizardForms = value;
            }
        }

        public List<string> LoadedFormsNames
        {
            get
            {
                // Never returns null: an empty list is created on the first read if none was
                // assigned.
                if (loadedFormsNames == null)
                {
                    loadedFormsNames = new List<string>();
                }
                return loadedFormsNames;
            }
            set
            {
                loadedFormsNames = value;
            }
        }

        public CustomerDALPicker CustomerDALPickerFrom
        {
            get { return customerDALPickerFrom; }
            set { customerDALPickerFrom = value; }
        }

        public DiscovererChooser DiscovererChooserForm
        {
            get { return discovererChooserForm; }
            set { discovererChooserForm = value; }
        }

        public DataServicePicker DataServicePickerForm
        {
            get { return dataServicePickerForm; }
            set { dataServicePickerForm = value; }
        }

        public OutputGenerator OutputGeneratorForm
        {
            get { return outputGeneratorForm; }
            set { outputGeneratorForm = value; }
        }

        public FinishForm FinishFormInstance
        {
            get { return finishFormInstance; }
            set { finishFormInstance = value; }
        }


        public void InitializeSteps()
        {
            // Clearing the cached list makes the next WizardForms read rebuild it from the newly
            // set steps. LoadedFormsNames is left unchanged.
            wizardForms = null;
            customerDALPickerFrom = null;
            discovererChooserForm = null;
            dataServicePickerForm = null;
            outputGeneratorForm = null;
            finishFormInstance = null;
        }


        
    }
}
