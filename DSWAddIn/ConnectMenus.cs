using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Core.ServicesRegisteration;
using Telerik.OpenAccess.DSW.Presenter.CustomDataSource;

namespace DSWAddIn
{
    /// <summary>
    /// The add-in's connection to the host: its command and its context menus.
    /// </summary>
    public partial class Connect
    {
        private const string runWizardCaption = "Run The Wizard";
        private const string generateCaption = "Generate";
        private const string generateForSL3Caption = "Generate for SL3";

        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            applicationObject = (DTE2)application;
            addInInstance = (AddIn)addInInst;
            addinFactory = new AddinFactory(applicationObject);
            // The context menus list the registered services before the wizard first runs.
            RegisteredPrimaryServices.Configure(addinFactory.Addin);

            // The command goes into the Telerik menu, which another add-in may have made already.
            CommandBar menuBar = ((CommandBars)applicationObject.CommandBars)["MenuBar"];
            CommandBarPopup telerikMenu = GetCommanControlPopupItem(menuBar, telerikMenuCaption) ?? GetCommanControlPopupItem(menuBar, telerikMenuAccessKeyCaption)
                ?? AddCommandBarPopupControl(menuBar, telerikMenuCaption, menuBar.Controls.Count + 1, false);
            object[] contextGUIDS = new object[] { };
            try
            {
                Command command = ((Commands2)applicationObject.Commands).AddNamedCommand2(addInInstance, addInMenuName, addInMenuCaption,
                    "Generates a data service from a domain model", true, 59, ref contextGUIDS,
                    (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                    (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
                command.AddControl(telerikMenu.CommandBar, 1);
            }
            catch (ArgumentException)
            {
                // The command is there from an earlier load.
            }

            dteSelectionEvents = applicationObject.Events.SelectionEvents;
            dteSelectionEvents.OnChange += new _dispSelectionEvents_OnChangeEventHandler(dteSelectionEvents_OnChange);
        }

        /// <summary>
        /// Builds, once, the Solution Explorer item menu's popup: "Run The Wizard", and per service
        /// "Generate" and "Generate for SL3"; each holds a button per output project, kept current.
        /// </summary>
        private void BuildContextMenus()
        {
            if (!contextMenuFinishBuilding)
            {
                CommandBar itemMenu = ((CommandBars)applicationObject.CommandBars)["Item"];
                mainConextMenuItem = AddCommandBarPopupControl(itemMenu, addInMenuCaption, 1, false);
                AddCommandBarPopupControl(mainConextMenuItem, runWizardCaption, 1, false);
                int count = 2;
                foreach (string service in RegisteredPrimaryServices.Services)
                {
                    CommandBarPopup servicePopup = AddCommandBarPopupControl(mainConextMenuItem, service, count++, false);
                    AddCommandBarPopupControl(servicePopup, generateCaption, 1, false);
                    AddCommandBarPopupControl(servicePopup, generateForSL3Caption, 2, false);
                }
                contextMenuFinishBuilding = true;
            }

            List<CustomerDalPickerSource> outputProjects = FillOutputProjects();
            AddWebProjectMenuItems(GetCommanControlPopupItem(mainConextMenuItem, runWizardCaption), outputProjects);
            foreach (string service in RegisteredPrimaryServices.Services)
            {
                CommandBarPopup servicePopup = GetCommanControlPopupItem(mainConextMenuItem, service);
                AddWebProjectMenuItems(GetCommanControlPopupItem(servicePopup, generateCaption), outputProjects);
                AddWebProjectMenuItems(GetCommanControlPopupItem(servicePopup, generateForSL3Caption), outputProjects);
            }
        }

        /// <summary>
        /// Only web, web deployment, web site and Rssp projects take a generated service.
        /// </summary>
        internal static bool IsOutputProject(IVsObject item)
        {
            return item.Kind == VsObjectKind.WebProject || item.Kind == VsObjectKind.WebDeploymentProject
                || item.Kind == VsObjectKind.WebSiteProject || item.Kind == VsObjectKind.Rssp;
        }

        /// <summary>
        /// Joins the control's click to contextMenuItemHandler_Click.
        /// </summary>
        private void RegisterMenuItemClickEvent(CommandBarControl menuItem)
        {
            CommandBarEvents menuItemHandler = (CommandBarEvents)applicationObject.Events.get_CommandBarEvents(menuItem);
            menuItemHandler.Click += new _dispCommandBarControlEvents_ClickEventHandler(contextMenuItemHandler_Click);
            contextMenuItemHandlers.Add(menuItemHandler);
        }
    }
}
