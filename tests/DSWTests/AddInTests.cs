/*
 * Drives the add-in end to end in its host. Each test gets its own copy of the sample solution,
 * loaded into a fresh automation object, and the constructor connects the add-in's Connect in
 * UI-setup mode. Tests then either call Exec directly or execute entries found on the "Item"
 * context menu through Program.FindControl. They check project items, files on disk, references
 * and menu captions. The wizard runs as a modal window, so WhenModal polls for it on a timer and
 * hands it to a callback that scripts the clicks and must close it. xUnit creates a new instance
 * per test, so folders and hosts are never shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DSWAddIn;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;
using VsHost;
using Xunit;

namespace DSWTests
{
    /// <summary>
    /// The add-in loaded by the example host into a fresh copy of the sample solution.
    /// </summary>
    public class AddInTests
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the copied folder exists by the
        /// time the constructor loads it; later assertions read generated files from this folder.
        /// </summary>
        private readonly string folder = SampleSolution.CopyToTemp();
        private readonly DTE2 dte;
        /// <summary>
        /// The add-in instance under test; tests reach it either through Exec or through the menu
        /// entries it registers.
        /// </summary>
        private readonly Connect connect = new Connect();

        public AddInTests()
        {
            dte = SampleSolution.Load(folder);
            // OnConnection takes its custom array by ref, so an empty array has to be held in a
            // variable first.
            Array custom = new object[0];
            // The tests later run the command "DSWAddIn.Connect.DSWAddIn", whose prefix matches
            // the ProgID given here, and look for the add-in's entries on the "Item" command bar.
            connect.OnConnection(dte, ext_ConnectMode.ext_cm_UISetup, new AddIn { ProgID = "DSWAddIn.Connect" }, ref custom);
        }

        private CommandBar ItemMenu
        {
            // Looked up anew from the host's command bars on every access instead of being cached.
            get { return ((CommandBars)dte.CommandBars)["Item"]; }
        }

        private string[] Captions(params string[] path)
        {
            // Follows path from the add-in's root control on the Item menu and returns the
            // captions of that popup's children in display order. An empty path gives the root's
            // own children. The cast throws if the control found is not a popup.
            return ((CommandBarPopup)Program.FindControl(ItemMenu, path)).Controls.Cast<CommandBarControl>().Select(c => c.Caption).ToArray();
        }

        private string[] ItemsOf(string projectName)
        {
            // Single throws unless exactly one project carries projectName; item names come back
            // in the host's order.
            Project project = dte.Solution.Projects.Cast<Project>().Single(p => p.Name == projectName);
            return project.ProjectItems.Cast<ProjectItem>().Select(i => i.Name).ToArray();
        }

        /// <summary>
        /// Runs start; when a modal window opens meanwhile, onModal gets it and must close it (a
        /// failure in onModal closes it and is thrown once start returns).
        /// </summary>
        internal static void WhenModal(Action start, Action<Form> onModal)
        {
            // Holds a failure from onModal so it is rethrown after start returns, outside the Tick
            // handler.
            Exception failure = null;
            // A Windows Forms timer ticks through the UI thread's message loop, which keeps
            // running while start shows a modal dialog. The callback can therefore reach the
            // dialog while start is still blocked, within roughly 200 ms of it opening.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Takes the first open form that is both modal and visible; while none is open,
                // the timer simply ticks again.
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (modal != null)
                {
                    // Stopped before onModal runs, so each call handles one modal window and a
                    // dialog opened by the callback itself is not picked up.
                    timer.Stop();
                    try
                    {
                        onModal(modal);
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                        // Closing the window lets start return, so the stored failure can be
                        // rethrown instead of the test hanging on an open dialog.
                        modal.Close();
                    }
                }
            };
            timer.Start();
            start();
            // Covers the case where start returned without any modal window appearing, so the
            // timer stops polling.
            timer.Stop();
            if (failure != null)
            {
                // ExceptionDispatchInfo rethrows the original exception with its first stack trace
                // kept, so an assertion failing inside onModal reports where it happened.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Searches the whole control tree, nested children included, and clicks as a user would;
        /// Single throws if the name is missing or repeated.
        /// </summary>
        private static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true).Single()).PerformClick();
        }

        [Fact]
        public void TheWizardGeneratesTheChosenServiceIntoTheOutputProject()
        {
            object varIn = null, varOut = null;
            bool handled = false;
            // Scripts the whole wizard: it chooses the DAL and the SampleWeb output project, steps
            // past two screens, chooses ADO.NET Data Services, names the service ShopService, and
            // presses Next through the remaining steps.
            WhenModal(() => connect.Exec("DSWAddIn.Connect.DSWAddIn", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled), wizard =>
            {
                WizardStepsHelper helper = ((MDIParent)wizard).Helper;
                var projects = helper.CustomerDALPickerFrom.Controls.OfType<ComboBox>().ToArray();
                // The first combo box takes its first entry. The second is matched by display
                // text, because its Items are objects whose ToString gives the project name.
                projects[0].SelectedIndex = 0;
                projects[1].SelectedItem = projects[1].Items.Cast<object>().Single(p => p.ToString() == "SampleWeb");
                Click(wizard, "btnNext");
                Click(wizard, "btnNext");
                // Set through the form's property rather than a click, so the following Next moves
                // on with that provider chosen.
                helper.DataServicePickerForm.ProviderListSelectedValue = "ADO.NET Data Services";
                Click(wizard, "btnNext");
                helper.OutputGeneratorForm.ServiceName = "ShopService";
                Click(wizard, "btnNext");
                Click(wizard, "btnNext");
            });

            // Exec reports through its ref parameter whether it handled the command.
            Assert.True(handled);
            // Assert.Equal compares sequences element by element, so SampleWeb must list exactly
            // these items in exactly this order.
            Assert.Equal(new[] { "Web.config", "ShopService.svc", "ShopService.svc.cs", "DataManager.cs" }, ItemsOf("SampleWeb"));
            Assert.Contains("class ShopService", File.ReadAllText(Path.Combine(folder, "SampleWeb", "ShopService.svc.cs")));
            // The key file lands in the DAL project rather than the output project, and must exist
            // on disk under the copied folder.
            Assert.Contains("DalDataServiceKeys.cs", ItemsOf("SampleDal"));
            Assert.True(File.Exists(Path.Combine(folder, "SampleDal", "DalDataServiceKeys.cs")));
            // Reference paths are turned to forward slashes before the file name is taken, so the
            // comparison does not depend on the separator. Six references are expected in this
            // order, ending with the DAL project's assembly.
            var references = ((VSLangProj.VSProject)dte.Solution.Projects.Cast<Project>().Single(p => p.Name == "SampleWeb").Object).References.Cast<VSLangProj.Reference>().Select(r => Path.GetFileName(r.Path.Replace('\\', '/')));
            Assert.Equal(new[] { "System.Data.Entity.dll", "System.Data.Services.dll", "System.Data.Services.Client.dll", "System.ServiceModel.dll", "System.ServiceModel.Web.dll", "SampleDal.dll" }, references);
            Assert.Contains("name=\"SampleConnection\"", File.ReadAllText(Path.Combine(folder, "SampleWeb", "Web.config")));
        }

        [Fact]
        public void TheWizardStaysOnTheFirstStepWithoutAnOutputProject()
        {
            // Builds the first wizard page on its own over the loaded solution and picks only the
            // first combo box's first entry, leaving the output project unchosen.
            var picker = new CustomerDALPicker(new Telerik.OpenAccess.DSW.Core.DALDependency.ConcreteDal(), new Telerik.OpenAccess.DSW.Core.ProjectDependency.VsSolution(dte.Solution), new WizardStepsHelper(), null);
            picker.Controls.OfType<ComboBox>().First().SelectedIndex = 0;
            // Starts as true so the assertion passes only if NavigateToNextScreen really returns
            // false.
            bool moved = true;

            // Any modal message raised while the page refuses to move on is closed, so the call
            // can return.
            WhenModal(() => moved = picker.NavigateToNextScreen(), message => message.Close());

            Assert.False(moved);
        }

        [Fact]
        public void NextTurnsToFinishOnTheLastStepAndBackStopsAtTheFirst()
        {
            SampleSolution.Select(dte, "EntitiesModel.rlinq");
            // Starting from the step the menu opens on, two Nexts reach the last step, where the
            // button reads Finish. Four Backs then reach the first step, the only one on which
            // Back is disabled.
            WhenModal(() => Program.FindControl(ItemMenu, "Run The Wizard", "SampleWeb").Execute(), wizard =>
            {
                Button next = (Button)wizard.Controls.Find("btnNext", true).Single();
                Button back = (Button)wizard.Controls.Find("btnBack", true).Single();
                ((MDIParent)wizard).Helper.DataServicePickerForm.ProviderListSelectedValue = "REST Collection Services";
                Click(wizard, "btnNext");
                Assert.Equal("Next", next.Text);
                Click(wizard, "btnNext");
                Assert.Equal("Finish", next.Text);
                Click(wizard, "btnBack");
                Assert.Equal("Next", next.Text);
                Click(wizard, "btnBack");
                Click(wizard, "btnBack");
                Assert.True(back.Enabled);
                Click(wizard, "btnBack");
                Assert.False(back.Enabled);
                // Exit closes the modal wizard, as WhenModal requires of its callback.
                Click(wizard, "btnExit");
            });
        }

        [Fact]
        public void TheContextMenuOffersEachServiceForEachOutputProjectOnModelFilesOnly()
        {
            SampleSolution.Select(dte, "EntitiesModel.rlinq");

            CommandBarControl menu = Program.FindControl(ItemMenu);
            Assert.True(menu.Visible);
            // On a model file the root entry is visible and lists Run The Wizard followed by the
            // four service kinds. Each kind has Generate and Generate for SL3 submenus that name
            // the output projects.
            Assert.Equal(new[] { "Run The Wizard", "ADO.NET Data Services", "ATOM Pub Services", "REST Collection Services", "WCF End Point Services" }, Captions());
            Assert.Equal(new[] { "Generate", "Generate for SL3" }, Captions("WCF End Point Services"));
            Assert.Equal(new[] { "SampleSite", "SampleWeb" }, Captions("ATOM Pub Services", "Generate for SL3"));
            Assert.Equal(new[] { "SampleSite", "SampleWeb" }, Captions("Run The Wizard"));

            // Selecting a non-model file hides the root entry, but its submenus stay populated.
            SampleSolution.Select(dte, "App.config");
            Assert.False(menu.Visible);
            Assert.Equal(new[] { "SampleSite", "SampleWeb" }, Captions("Run The Wizard"));
        }

        [Fact]
        public void GenerateWritesTheServiceIntoTheOutputProject()
        {
            SampleSolution.Select(dte, "EntitiesModel.rlinq");

            // Executes one leaf directly. It expects a service named after the selected model
            // file, and plain Generate must not add a client access policy.
            Program.FindControl(ItemMenu, "WCF End Point Services", "Generate", "SampleWeb").Execute();

            Assert.Contains("EntitiesModelService.svc.cs", ItemsOf("SampleWeb"));
            Assert.DoesNotContain("clientaccesspolicy.xml", ItemsOf("SampleWeb"));
            Assert.Contains("<service name=\"SampleWeb.EntitiesModelService\"", File.ReadAllText(Path.Combine(folder, "SampleWeb", "Web.config")));
        }

        [Fact]
        public void GenerateForSL3AddsTheClientAccessPolicy()
        {
            SampleSolution.Select(dte, "EntitiesModel.rlinq");

            // Unlike plain Generate, the SL3 variant must add clientaccesspolicy.xml to the chosen
            // project, here SampleSite, with a wildcard domain.
            Program.FindControl(ItemMenu, "ATOM Pub Services", "Generate for SL3", "SampleSite").Execute();

            Assert.Contains("EntitiesModelService.svc.cs", ItemsOf("SampleSite"));
            Assert.Contains("clientaccesspolicy.xml", ItemsOf("SampleSite"));
            Assert.Contains("<domain uri=\"*\" />", File.ReadAllText(Path.Combine(folder, "SampleSite", "clientaccesspolicy.xml")));
        }

        [Fact]
        public void RunTheWizardOpensTheWizardAtTheServiceStepWithTheModelChosen()
        {
            SampleSolution.Select(dte, "EntitiesModel.rlinq");
            // Captured from the callback so the choices can be checked after the wizard has
            // closed.
            WizardStepsHelper helper = null;

            WhenModal(() => Program.FindControl(ItemMenu, "Run The Wizard", "SampleWeb").Execute(), wizard =>
            {
                helper = ((MDIParent)wizard).Helper;
                TableLayoutPanel steps = (TableLayoutPanel)helper.DataServicePickerForm.Parent;
                // Steps are laid out in a TableLayoutPanel; column 1 must hold only the service
                // picker, showing the wizard opened on that step.
                Assert.Equal(new Control[] { helper.DataServicePickerForm }, steps.Controls.Cast<Control>().Where(c => steps.GetPositionFromControl(c).Column == 1));
                Assert.False(helper.WizardForms[0].Visible);
                Click(wizard, "btnExit");
            });

            // The menu choices carry over: the model comes from the selected .rlinq file and the
            // output project from the submenu clicked.
            Assert.Equal("EntitiesModel", helper.DiscovererChooserForm.SelectedModel.ModelType.Name);
            Assert.Equal("SampleWeb", helper.CustomerDALPickerFrom.SelectedOutputProject.Title);
        }
    }
}
