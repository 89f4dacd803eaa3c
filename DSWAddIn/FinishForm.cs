/*
 * Final wizard step: gathers the choices of every earlier step from the shared helper, has the
 * chosen provider generate the service, and writes the result into the solution. Generated project
 * files go to the web project and the DalDataServiceKeysFiles to the DAL project; references are
 * added to the web project, configurable providers edit its Web.config, and a cross-domain policy
 * file is written when Silverlight 3 use was chosen. Each file is written under its project's
 * folder and then added to that project.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Core.ServicesRegisteration;
using Telerik.OpenAccess.DSW.Providers;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;
using Telerik.OpenAccess.DSW.Providers.Parameters;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;

namespace DSWAddIn
{
    /// <summary>
    /// Last step: generates the chosen service and writes it into the projects.
    /// </summary>
    public class FinishForm : FormBase
    {
        /// <summary>
        /// Lets Silverlight 3 clients from any domain call the service.
        /// </summary>
        private const string ClientAccessPolicy = @"<?xml version=""1.0"" encoding=""utf-8""?>
<access-policy>
  <cross-domain-access>
    <policy>
      <allow-from http-request-headers=""*"">
        <domain uri=""*"" />
      </allow-from>
      <grant-to>
        <resource path=""/"" include-subpaths=""true"" />
      </grant-to>
    </policy>
  </cross-domain-access>
</access-policy>
";

        private IDAL dal;
        private WizardStepsHelper helper;
        private Form parentForm;

        public FinishForm(IDAL dal, WizardStepsHelper helper)
        {
            this.dal = dal;
            this.helper = helper;
            Name = "FinishForm";
            Text = "Finish";
            Controls.Add(new Label { Text = "Press Finish to generate the data service into the web project.", Left = 10, Top = 10, Width = 500 });
        }

        /// <summary>
        /// The wizard window, which waits while the service is generated.
        /// </summary>
        public new Form ParentForm
        {
            // This hides Control.ParentForm: the value is whatever the caller assigns, not the
            // form found through the control tree, and it stays null unless set.
            get { return parentForm; }
            set { parentForm = value; }
        }

        public override bool NavigateToNextScreen()
        {
            if (parentForm != null)
            {
                parentForm.Cursor = Cursors.WaitCursor;
            }
            DiscovererChooser chooser = helper.DiscovererChooserForm;
            VsProject outputProject = (VsProject)helper.CustomerDALPickerFrom.SelectedOutputProject.VsObject;
            VsProject dalProject = (VsProject)helper.CustomerDALPickerFrom.SelectedInputProject.VsObject;

            // The provider is looked up by the caption chosen on the data-service step and is
            // given the web project's kind.
            IProvider provider = RegisteredPrimaryServices.CreateProvider(helper.DataServicePickerForm.ProviderListSelectedValue, dal, outputProject.ProjectKind);
            provider.Dicoverer = chooser.Discoverer;
            provider.Parameter.Name = helper.OutputGeneratorForm.ServiceName;
            provider.Parameter.NameSpace = helper.OutputGeneratorForm.ServiceNamespace;
            // The provider's parameter is used as an IDalEditorParameter to carry the model's
            // namespace and the DAL project's kind.
            IDalEditorParameter dalParameter = (IDalEditorParameter)provider.Parameter;
            dalParameter.DalNameSpace = chooser.SelectedModel.ModelType.Namespace;
            dalParameter.DalProjectKind = dalProject.ProjectKind;

            // Both the checked entities and the whole model's entity list are passed, with the
            // context type's simple name; the checked entities carry the feed names and title and
            // description flags set on the output step.
            IProviderResultProject result = provider.Generate(chooser.SelectedEntities, chooser.Entities, chooser.SelectedModel.ModelType.Name);

            WriteFiles(outputProject, result.ProjectFiles);
            WriteFiles(dalProject, result.DalDataServiceKeysFiles);
            foreach (string reference in provider.RequiredReferences)
            {
                outputProject.AddReference(reference);
            }
            // The web project also gets a reference to the DAL's built assembly at its output
            // path.
            outputProject.AddReference(dalProject.OutputFilePath);

            IConfigurableProvider configurable = provider as IConfigurableProvider;
            if (configurable != null)
            {
                // Web.config is taken from the web project's folder; each editor gets it together
                // with the config file path found for the model's DAL project.
                string webConfig = Path.Combine(outputProject.FolderPath, "Web.config");
                foreach (ConfigEditorTypeBase editor in configurable.ConfigType)
                {
                    editor.Edit(webConfig, chooser.SelectedModel.ConfigFilePath);
                }
            }
            if (helper.DataServicePickerForm.ConsumeWithSL3Application)
            {
                WriteFile(outputProject, "clientaccesspolicy.xml", ClientAccessPolicy);
            }
            if (parentForm != null)
            {
                parentForm.Cursor = Cursors.Default;
            }
            return base.NavigateToNextScreen();
        }

        private static void WriteFiles(VsProject project, Dictionary<string, IProviderResultFile> files)
        {
            foreach (KeyValuePair<string, IProviderResultFile> file in files)
            {
                WriteFile(project, file.Key, file.Value.Content);
            }
        }

        private static void WriteFile(VsProject project, string fileName, string content)
        {
            // The name is joined to the project folder, the file is written to disk, and only then
            // is it added to the project, so AddFile is given a file that exists.
            string filePath = Path.Combine(project.FolderPath, fileName);
            IOHelper.WriteContentToFile(filePath, content, false, false);
            project.AddFile(filePath);
        }
    }
}
