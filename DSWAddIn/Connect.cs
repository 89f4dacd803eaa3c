using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Microsoft.VisualStudio.CommandBars;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using System.Reflection;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using System.Linq;
using Telerik.OpenAccess.DSW.Core;
using Telerik.OpenAccess.DSW.Core.ServicesRegisteration;
using Telerik.OpenAccess.DSW.Core.IoC.Unity;
using Telerik.OpenAccess.DSW.Core.IoC;
using Telerik.OpenAccess.DSW.ExceptionHandling;
using Telerik.OpenAccess.DSW.Presenter.CustomDataSource;
using Telerik.OpenAccess.DSW.Presenter.IViews;

namespace DSWAddIn
{
    /// <summary>The object for implementing an Add-in.</summary>
    /// <seealso class='IDTExtensibility2' />
    public partial class Connect : IDTExtensibility2, IDTCommandTarget
    {
        #region Members

        /// <summary>
        /// Caption of the top-level menu that holds the add-in's context menus.
        /// </summary>
        private const string addInMenuCaption = "Data Services Wizard";

        private const string addInMenuName = "DSWAddIn";

        private const string telerikMenuCaption = "Telerik";

        /// <summary>
        /// Alternate caption with an access-key ampersand, so the existing menu can be matched
        /// whichever form it carries.
        /// </summary>
        private const string telerikMenuAccessKeyCaption = "Teleri&k";

        DTE2 applicationObject;
        AddIn addInInstance;
        AddinFactory addinFactory;
        CommandBarPopup mainConextMenuItem;
        SelectionEvents dteSelectionEvents;

        /// <summary>
        /// References to the CommandBarEvents objects are kept here so the click handlers stay
        /// attached for the add-in's lifetime.
        /// </summary>
        private List<CommandBarEvents> contextMenuItemHandlers = new List<CommandBarEvents>();
        /// <summary>
        /// Marks that the context menus have been built, so selection changes do not add duplicate
        /// items.
        /// </summary>
        private bool contextMenuFinishBuilding = false;

        #endregion

        #region Constructors

        public Connect()
        {
        }

        #endregion

        #region Events
        /// <param term='commandBarControl'>The identifier for the control that was clicked.</param>
        /// <param term='handled'>Indicates whether or not the event was handled by the host.</param>
        /// <param term='cancelDefault'>If true, the host should cancel any default processing.</param>
        protected void contextMenuItemHandler_Click(object commandBarControl, ref bool Handled, ref bool CancelDefault)
        {
            CommandBarControl oCommandBarControl = commandBarControl as CommandBarControl;
            // Only the first selected Solution Explorer item is used; with nothing selected, the
            // click does nothing.
            Window win = applicationObject.Windows.Item(Constants.vsWindowKindSolutionExplorer);
            UIHierarchy tree = win.Object as UIHierarchy;
            object[] selectedItems = tree.SelectedItems as object[];
            if (selectedItems.Length > 0)
            {
                UIHierarchyItem hItem = selectedItems[0] as UIHierarchyItem;

                // The selected node must be a ProjectItem (the model file); its project is the
                // input project, and its child items are searched for the context class source.
                Project containingProject =
                    (hItem.Object as ProjectItem).ContainingProject;
                ProjectItems subItems =
                    (hItem.Object as ProjectItem).ProjectItems;


                VsSolution vsSolution = new VsSolution(applicationObject.Solution);

                VsProject currentProject = vsSolution.Items.Find(p => (p.OriginalObject).Equals(containingProject)) as VsProject;

                // Menu captions are project titles, so the output project is matched by either
                // project name or project file name.
                IVsObject outputProject = vsSolution.Items.Find(p => p.Name.Equals(oCommandBarControl.Caption)
                                                                || Path.GetFileName(p.FilePath).Equals(oCommandBarControl.Caption));

                // The project is built first so its output assembly reflects the current model
                // before it is copied.
                currentProject.Build();

                IDAL dal = new ConcreteDal();
                // The assembly is loaded from a temporary copy rather than the build output path.
                dal.CreateTempDal(currentProject.OutputFilePath);

                Assembly dalAssembly = Assembly.LoadFile(dal.TempPath);

                // Null when no child source file declares a context class found in the loaded
                // assembly.
                DomainModel modelType = GetModelTypeNameFromRLinq(subItems, dalAssembly);

                FormBase formBase = new FormBase();
                WizardStepsHelper helper = new WizardStepsHelper();
                MDIParent parentForm = new MDIParent(dal, vsSolution, formBase, helper, addinFactory.Addin);


                // Marks the service picker form as already loaded before any step runs.
                helper.LoadedFormsNames = new List<string> { "DataServicePickerForm" };


                helper.CustomerDALPickerFrom = new CustomerDALPicker(dal, vsSolution, helper, addinFactory.Addin);
                helper.CustomerDALPickerFrom.SelectedInputProject = new CustomerDalPickerSource(currentProject);
                helper.CustomerDALPickerFrom.SelectedOutputProject = new CustomerDalPickerSource(outputProject);

                helper.DiscovererChooserForm = new DiscovererChooser(dal, outputProject, currentProject, helper, addinFactory.Addin);

                parentForm.Helper = helper;

                // Later steps run only if the project picker accepts both projects.
                if (helper.CustomerDALPickerFrom.NavigateToNextScreen())
                {
                    helper.DiscovererChooserForm.SelectedModel = modelType;
                    helper.DiscovererChooserForm.DiscovereType = DiscovereType.ByModel;

               
                    // The popup two levels up sets the mode: "Run The Wizard" opens the dialog at
                    // the discoverer step, and any other caption runs every step without showing
                    // it.
                    if ((oCommandBarControl.Parent.Parent as CommandBarPopup).Caption.Equals(runWizardCaption))
                    {
                        parentForm.GoTo(helper.DiscovererChooserForm);
                        parentForm.ShowDialog();
                    }
                    else
                    {
                        // Any "SL" in that popup caption selects consumption by a Silverlight 3
                        // application.
                        bool consumeWithSl3 = (oCommandBarControl.Parent.Parent as CommandBarPopup).Caption.Contains("SL");

                        // The provider type is the caption of the popup four levels up, so the
                        // menu nesting depth must not change.
                        string providerType = ((oCommandBarControl.Parent.Parent as CommandBarPopup).Parent.Parent as CommandBarPopup).Caption;


                        if (helper.DiscovererChooserForm.NavigateToNextScreen())
                        {
                            if (consumeWithSl3)
                            {
                                helper.DataServicePickerForm.ConsumeWithSL3Application = true;
                            }

                            helper.DataServicePickerForm.ProviderListSelectedValue = providerType;
                            // Each step runs only if the previous one navigated forward; a refused
                            // step ends the run silently.
                            if (helper.DataServicePickerForm.NavigateToNextScreen())
                            {
                                // The finish step needs the parent form set before it runs.
                                helper.FinishFormInstance.ParentForm = parentForm;
                                helper.FinishFormInstance.NavigateToNextScreen();
                            }
                        }
                    }
                }
            }
        }

        protected void dteSelectionEvents_OnChange()
        {
            // Menus are rebuilt before visibility is set, so newly added items are included.
            BuildContextMenus();
            SetQuickAccessContextMenuVisiabilty();
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom)
        {
        
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
        /// <param term='commandName'>The name of the command to determine state for.</param>
        /// <param term='neededText'>Text that is needed for the command.</param>
        /// <param term='status'>The state of the command in the user interface.</param>
        /// <param term='commandText'>Text requested by the neededText parameter.</param>
        /// <seealso class='Exec' />
        public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
        {
            // Status is reported only when no command text is requested, and only for this
            // add-in's own command.
            if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
            {
                if (commandName == "DSWAddIn.Connect.DSWAddIn")
                {
                    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                    return;
                }
            }
        }

        /// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
        /// <param term='commandName'>The name of the command to execute.</param>
        /// <param term='executeOption'>Describes how the command should be run.</param>
        /// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
        /// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
        /// <param term='handled'>Informs the caller if the command was handled or not.</param>
        /// <seealso class='Exec' />
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            try
            {
                // Stays false for any other command or option, so the host handles those.
                handled = false;
                if (executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault)
                {
                    if (commandName == "DSWAddIn.Connect.DSWAddIn")
                    {
                        InitializeDSWWizard();
                        handled = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the wizard is shown in a message box instead of reaching the
                // host; the Manager is created only for that effect.
                new Manager(ex.Message, "An Error has been encountered!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Private methods


        /// <summary>
        /// Shows the add-in popup only for ".rlinq" files, compared case-insensitively.
        /// </summary>
        private void SetQuickAccessContextMenuVisiabilty()
        {
            Window win = applicationObject.Windows.Item(Constants.vsWindowKindSolutionExplorer);
            UIHierarchy tree = win.Object as UIHierarchy;
            object[] selectedItems = tree.SelectedItems as object[];

            // Each item overwrites the visibility, so the last selected item decides it; with no
            // selection the visibility stays as it was.
            foreach (UIHierarchyItem item in selectedItems)
            {
                if (Path.GetExtension(item.Name).ToLower().Equals(".rlinq"))
                {
                    if (mainConextMenuItem!=null)
                    {
                        mainConextMenuItem.Visible = true;
                    }
                }
                else
                {
                    if (mainConextMenuItem != null)
                    {
                        mainConextMenuItem.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Finds a type whose direct base type is named OpenAccessContext and whose declaration
        /// appears word for word in a child file. For example, type EntitiesModel matches a file
        /// containing "public partial class EntitiesModel : OpenAccessContext".
        /// </summary>
        private DomainModel GetModelTypeNameFromRLinq(ProjectItems subItems, Assembly dalAssembly)
        {
            foreach (ProjectItem item in subItems)
            {
                string typeName = string.Empty;
                foreach (Type type in dalAssembly.GetTypes())
                {
                    // Only the direct base type is checked, and only by name, so a context derived
                    // through an intermediate class is not found.
                    if (type.BaseType != null && type.BaseType.Name.Equals("OpenAccessContext"))
                    {
                        typeName = type.Name;
                        string value = string.Format("public partial class {0} : OpenAccessContext", typeName);
                        string sourceFile = (item.Properties.Item("FullPath")).Value.ToString();
                        string fileContent = string.Empty;
                        // The file is read again for every candidate type.
                        using (StreamReader sr = new StreamReader(sourceFile))
                        {
                            fileContent = sr.ReadToEnd();
                            sr.Close();
                        }
                        if (fileContent.Contains(value))
                        {
                            return new DomainModel(type, GetConfigFilePath(item.ContainingProject));
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first ".config" item among the project's top-level items, or an empty string
        /// when none exists; nested folders are not searched.
        /// </summary>
        internal static string GetConfigFilePath(Project project)
        {
            string path = string.Empty;

            foreach (ProjectItem item in project.ProjectItems)
            {
                if (Path.GetExtension(item.Name.ToLower()).ToLower().Equals(".config"))
                {
                    path = (item.Properties.Item("FullPath")).Value.ToString();
                    break;
                }
            }
            return path;
        }


        #region Commandbar menu stuff


        /// <summary>
        /// Gets a Commandbarcontrol that is a commandbar
        /// </summary>
        /// <param name="oCommandBar"></param>
        /// <param name="Caption"></param>
        /// <returns></returns>
        private CommandBarPopup GetCommanControlPopupItem(CommandBar oCommandBar, string commanCaption)
        {
            foreach (object oControl in oCommandBar.Controls)
            {
                CommandBarPopup oPopup = oControl as CommandBarPopup;
                if (oPopup != null)
                {
                    if (oPopup.Caption.Equals(commanCaption) == true)
                    {
                        return oPopup;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Gets a Commandbarcontrol that is a commandbar item
        /// </summary>
        /// <param name="oCommandBar"></param>
        /// <param name="Caption"></param>
        /// <returns></returns>
        private CommandBarControl GetCommanBarControlItem(CommandBarPopup oCommandBar, string commanCaption)
        {
            foreach (object oControl in oCommandBar.Controls)
            {
                CommandBarControl barControl = oControl as CommandBarControl;
                if (barControl != null)
                {
                    if (barControl.Caption.Equals(commanCaption) == true)
                    {
                        return barControl;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Gets a Commandbarcontrol that is a commandbar in a commandbar
        /// </summary>
        /// <param name="oCommandBar"></param>
        /// <param name="Caption"></param>
        /// <returns></returns>
        private CommandBarPopup GetCommanControlPopupItem(CommandBarPopup oCommandBarPopup, string commanCaption)
        {
            foreach (object oControl in oCommandBarPopup.Controls)
            {
                CommandBarPopup oPopup = oControl as CommandBarPopup;
                if (oPopup != null)
                {
                    if (oPopup.Caption.Equals(commanCaption) == true)
                    {
                        return oPopup;
                    }
                }
            }
            return null;
        }

        private void AddWebProjectMenuItems(CommandBarPopup commandBarPopupControlItem, List<CustomerDalPickerSource> outputProjects)
        {
            // Positions are 1-based, and count advances even when an item already exists, so each
            // project keeps its index + 1 as its position.
            int count = 1;
            foreach(CustomerDalPickerSource projectItem in outputProjects)
            {
                // Existing items with the same caption are reused, so repeated selection changes
                // do not add duplicates.
                if (GetCommanBarControlItem(commandBarPopupControlItem, projectItem.Title) == null)
                {
                    AddCommandBarControl(commandBarPopupControlItem, projectItem.Title, count, true);
                }
                count++;
                
            }
        }

        private List<CustomerDalPickerSource> FillOutputProjects()
        {
            VsSolution vsSolution = new VsSolution(applicationObject.Solution);
            List<CustomerDalPickerSource> retValue = new List<CustomerDalPickerSource>();

            foreach (IVsObject item in vsSolution.Items)
            {
                // Only web, web deployment, web site and Rssp projects are offered as output
                // projects.
                if (IsOutputProject(item))
                {
                    retValue.Add(new CustomerDalPickerSource(item));
                }
            }
            return retValue;
        }

        /// <summary>
        /// Adds commandbutton to an commandbar.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="menuItemName"></param>
        /// <param name="count"></param>
        /// <param name="registerClickEvent"></param>
        /// <returns></returns>
        private CommandBarControl AddCommandBarControl(CommandBarPopup parent, string menuItemName, int count, bool registerClickEvent)
        {
            // The last argument makes the control temporary, so it is not saved with the host's
            // menus.
            CommandBarControl menuItem = parent.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, count, true);
            menuItem.Caption = menuItemName;

            if (registerClickEvent)
            {
                RegisterMenuItemClickEvent(menuItem);
            }
            return menuItem;
        }

        /// <summary>
        /// Adds a commandbar to a commandbar
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="menuItemName"></param>
        /// <param name="count"></param>
        /// <param name="registerClickEvent"></param>
        /// <returns></returns>
        private CommandBarPopup AddCommandBarPopupControl(CommandBarPopup parent, string menuItemName, int count, bool registerClickEvent)
        {
            CommandBarPopup menuItem = parent.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, count, true) as CommandBarPopup;
            menuItem.Caption = menuItemName;
            if (registerClickEvent)
            {
                RegisterMenuItemClickEvent(menuItem);
            }
            return menuItem;
        }

        /// <summary>
        /// Adds a commandbar to a commandbar
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="menuItemName"></param>
        /// <param name="count"></param>
        /// <param name="registerClickEvent"></param>
        /// <returns></returns>
        private CommandBarPopup AddCommandBarPopupControl(CommandBar parent, string menuItemName, int count, bool registerClickEvent)
        {
            CommandBarPopup menuItem = parent.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, count, true) as CommandBarPopup;
            menuItem.Caption = menuItemName;
            if (registerClickEvent)
            {
                RegisterMenuItemClickEvent(menuItem);
            }
            return menuItem;
        }

        #endregion

        #endregion

        #region New DSW run


        /// <summary>
        /// Order matters: the app store and services are set up, then the container is initialized
        /// and registered before the main form is resolved from it.
        /// </summary>
        private void InitializeDSWWizard()
        {

            AppStore.InitializeAppStore();
            RegisteredPrimaryServices.Configure(addinFactory.Addin);


            IoC.InitializeWith(new UnityDependencyResolver());
            IoC.RegisterType<IDAL, ConcreteDal>().RegisterType<IVSSolution, VsSolution>().RegisterInstance<IAddin>("Addin", addinFactory.Addin).RegisterInstance<VsSolution>("VSSolution", new VsSolution(applicationObject.Solution));
            MDIParent parentForm = IoC.Resolve<MDIParent>();


            // The dialog is shown only if the form reports itself valid.
            if (parentForm.ValidToShow)
            {
                parentForm.ShowDialog();
            }
            // The container is reset after the dialog closes, so the next run registers a fresh
            // solution and add-in.
            IoC.Reset();
        }

        #endregion
    }
}
