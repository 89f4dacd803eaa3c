// Stand-in for the Visual Studio automation model (EnvDTE, EnvDTE80, Extensibility): the host
// cannot run here, so these are plain in-memory classes that a host program fills and drives.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.CommandBars;

namespace Extensibility
{
    public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1, ext_cm_External = 2, ext_cm_CommandLine = 3, ext_cm_Solution = 4, ext_cm_UISetup = 5 }

    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1, ext_dm_UISetupComplete = 2, ext_dm_SolutionClosed = 3 }

    public interface IDTExtensibility2
    {
        void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}

namespace EnvDTE
{
    public enum vsCommandStatus { vsCommandStatusUnsupported = 0, vsCommandStatusSupported = 1, vsCommandStatusEnabled = 2, vsCommandStatusLatched = 4, vsCommandStatusNinched = 8, vsCommandStatusInvisible = 16 }

    public enum vsCommandStatusTextWanted { vsCommandStatusTextWantedNone = 0, vsCommandStatusTextWantedName = 1, vsCommandStatusTextWantedStatus = 2 }

    public enum vsCommandExecOption { vsCommandExecOptionDoDefault = 0, vsCommandExecOptionPromptUser = 1, vsCommandExecOptionDoPromptUser = 2, vsCommandExecOptionShowHelp = 3 }

    public interface IDTCommandTarget
    {
        void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText);
        void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled);
    }

    public static class Constants
    {
        public const string vsWindowKindSolutionExplorer = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}";
    }

    public delegate void _dispSelectionEvents_OnChangeEventHandler();

    public delegate void _dispCommandBarControlEvents_ClickEventHandler(object CommandBarControl, ref bool Handled, ref bool CancelDefault);

    /// <summary>The add-in as the host knows it.</summary>
    public class AddIn
    {
        public string ProgID { get; set; }
    }

    /// <summary>Raised by the host when the Solution Explorer selection changes.</summary>
    public class SelectionEvents
    {
        public event _dispSelectionEvents_OnChangeEventHandler OnChange;

        public void RaiseOnChange()
        {
            if (OnChange != null)
            {
                OnChange();
            }
        }
    }

    /// <summary>Click events of one command bar control; raised by CommandBarControl.Execute.</summary>
    public class CommandBarEvents
    {
        public event _dispCommandBarControlEvents_ClickEventHandler Click;

        internal void RaiseClick(object control)
        {
            bool handled = false, cancelDefault = false;
            if (Click != null)
            {
                Click(control, ref handled, ref cancelDefault);
            }
        }
    }

    public class Events
    {
        private readonly SelectionEvents selectionEvents = new SelectionEvents();

        public SelectionEvents SelectionEvents
        {
            get { return selectionEvents; }
        }

        public object get_CommandBarEvents(object commandBarControl)
        {
            CommandBarEvents events = new CommandBarEvents();
            ((CommandBarControl)commandBarControl).ClickEvents.Add(events);
            return events;
        }
    }

    public class Property
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    /// <summary>Named values of a project, item or configuration; a missing name throws, as in the host.</summary>
    public class Properties : IEnumerable
    {
        private readonly Dictionary<string, Property> items = new Dictionary<string, Property>();

        public Property Item(object index)
        {
            Property property;
            if (!items.TryGetValue(index.ToString(), out property))
            {
                throw new ArgumentException("No property named " + index);
            }
            return property;
        }

        public void Add(string name, object value)
        {
            items[name] = new Property { Name = name, Value = value };
        }

        public IEnumerator GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
    }

    public class ProjectItem
    {
        private readonly Properties properties = new Properties();

        public ProjectItem(Project containingProject, string fullPath)
        {
            ContainingProject = containingProject;
            Name = System.IO.Path.GetFileName(fullPath);
            properties.Add("FullPath", fullPath);
            ProjectItems = new ProjectItems(containingProject);
        }

        public string Name { get; set; }
        public Project ContainingProject { get; private set; }
        public ProjectItems ProjectItems { get; private set; }
        public Properties Properties { get { return properties; } }
    }

    public class ProjectItems : IEnumerable
    {
        private readonly List<ProjectItem> items = new List<ProjectItem>();

        public ProjectItems(Project containingProject)
        {
            ContainingProject = containingProject;
        }

        public Project ContainingProject { get; private set; }

        public int Count { get { return items.Count; } }

        public ProjectItem AddFromFile(string fileName)
        {
            ProjectItem item = new ProjectItem(ContainingProject, fileName);
            items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Configuration
    {
        private readonly Properties properties = new Properties();

        public string ConfigurationName { get; set; }
        public Properties Properties { get { return properties; } }
    }

    public class ConfigurationManager
    {
        private readonly Configuration activeConfiguration = new Configuration { ConfigurationName = "Debug" };

        public Configuration ActiveConfiguration { get { return activeConfiguration; } }
    }

    public class Project
    {
        private readonly Properties properties = new Properties();
        private readonly ConfigurationManager configurationManager = new ConfigurationManager();

        public Project()
        {
            ProjectItems = new ProjectItems(this);
            // Every project gets a VSProject here, a web site too, whereas in Visual Studio a web
            // site's Object is a VsWebSite.VSWebSite.
            Object = new VSLangProj.VSProject();
        }

        public string Name { get; set; }
        /// <summary>The project file, or the folder of a web site.</summary>
        public string FullName { get; set; }
        public string UniqueName { get; set; }
        public string Kind { get; set; }
        /// <summary>The language project (VSLangProj.VSProject) with its references.</summary>
        public object Object { get; set; }
        public DTE DTE { get; internal set; }
        public ProjectItems ProjectItems { get; private set; }
        public Properties Properties { get { return properties; } }
        public ConfigurationManager ConfigurationManager { get { return configurationManager; } }
    }

    public class Projects : IEnumerable
    {
        private readonly List<Project> items = new List<Project>();
        private readonly Solution solution;

        internal Projects(Solution solution)
        {
            this.solution = solution;
        }

        public int Count { get { return items.Count; } }

        public void Add(Project project)
        {
            project.DTE = solution.DTE;
            items.Add(project);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class SolutionConfiguration
    {
        public string Name { get; set; }
    }

    /// <summary>The stand-in host does not compile: a project's output must be there already.</summary>
    public class SolutionBuild
    {
        private readonly SolutionConfiguration activeConfiguration = new SolutionConfiguration { Name = "Debug" };
        private readonly List<string> builtProjects = new List<string>();

        public SolutionConfiguration ActiveConfiguration { get { return activeConfiguration; } }
        /// <summary>
        /// Always 0 in this stub, whereas Visual Studio gives the number of projects that failed
        /// the last build.
        /// </summary>
        public int LastBuildInfo { get { return 0; } }
        /// <summary>Unique names of the projects asked to build, in order.</summary>
        public List<string> BuiltProjects { get { return builtProjects; } }

        /// <summary>
        /// The configuration and the wait flag are ignored. A name is appended on every call, so
        /// repeated builds are listed repeatedly.
        /// </summary>
        public void BuildProject(string solutionConfiguration, string projectUniqueName, bool waitForBuildToFinish)
        {
            builtProjects.Add(projectUniqueName);
        }
    }

    public class Solution
    {
        internal Solution(DTE dte)
        {
            DTE = dte;
            Projects = new Projects(this);
            SolutionBuild = new SolutionBuild();
        }

        public DTE DTE { get; private set; }
        public string FullName { get; set; }
        public Projects Projects { get; private set; }
        public SolutionBuild SolutionBuild { get; private set; }
    }

    public class UIHierarchyItem
    {
        public string Name { get; set; }
        /// <summary>The ProjectItem or Project the node stands for.</summary>
        public object Object { get; set; }
    }

    public class UIHierarchy
    {
        private object[] selectedItems = new object[0];

        public object SelectedItems { get { return selectedItems; } }

        /// <summary>
        /// Replaces the selection without raising SelectionEvents.OnChange, which Visual Studio
        /// raises when the selection changes, so the host program must call RaiseOnChange itself.
        /// </summary>
        public void Select(params UIHierarchyItem[] items)
        {
            selectedItems = items;
        }
    }

    public class Window
    {
        public string Kind { get; set; }
        public object Object { get; set; }
    }

    public class Windows
    {
        private readonly Dictionary<string, Window> items = new Dictionary<string, Window>();

        public Windows()
        {
            items[Constants.vsWindowKindSolutionExplorer] = new Window { Kind = Constants.vsWindowKindSolutionExplorer, Object = new UIHierarchy() };
        }

        /// <summary>
        /// Only the Solution Explorer window exists here, so any other kind throws
        /// KeyNotFoundException, whereas Visual Studio also returns its other windows.
        /// </summary>
        public Window Item(object index)
        {
            return items[index.ToString()];
        }
    }

    public class Command
    {
        public string Name { get; set; }
        public string ButtonText { get; set; }

        /// <summary>Places a button for the command on a command bar.</summary>
        public object AddControl(object owner, int position)
        {
            CommandBarControl control = ((CommandBar)owner).Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, position, true);
            control.Caption = ButtonText;
            return control;
        }
    }

    public class DTE
    {
        public DTE()
        {
            Solution = new Solution(this);
            Windows = new Windows();
            Events = new Events();
            CommandBars = new CommandBars();
            Commands = new EnvDTE80.Commands2();
            // The version is fixed here, whereas Visual Studio reports the version of the running
            // host.
            Version = "10.0";
        }

        public string Version { get; set; }
        public Solution Solution { get; private set; }
        public Windows Windows { get; private set; }
        public Events Events { get; private set; }
        public object CommandBars { get; private set; }
        public EnvDTE80.Commands2 Commands { get; private set; }
    }
}

namespace EnvDTE80
{
    using EnvDTE;

    public enum vsCommandStyle { vsCommandStylePict = 1, vsCommandStyleText = 2, vsCommandStylePictAndText = 3 }

    public enum vsCommandControlType { vsCommandControlTypeButton = 2 }

    public class Commands2 : IEnumerable
    {
        private readonly Dictionary<string, Command> items = new Dictionary<string, Command>();

        /// <summary>Adds the command named "ProgID.Name"; adding it twice throws, as in the host.</summary>
        public Command AddNamedCommand2(AddIn addInInstance, string name, string buttonText, string tooltip, bool msoButton, object bitmap, ref object[] contextUIGUIDs, int vsCommandStatusValue, int commandStyleFlags, vsCommandControlType controlType)
        {
            // Only the name and button text are kept. The tooltip, bitmap, context GUIDs, status,
            // style and control type are ignored, unlike in Visual Studio.
            string fullName = addInInstance.ProgID + "." + name;
            if (items.ContainsKey(fullName))
            {
                throw new ArgumentException("Command exists: " + fullName);
            }
            Command command = new Command { Name = fullName, ButtonText = buttonText };
            items.Add(fullName, command);
            return command;
        }

        public Command Item(object index, int id = -1)
        {
            // The id argument is ignored and lookup is by name only. Visual Studio uses the ID
            // together with a GUID index.
            return items[index.ToString()];
        }

        public IEnumerator GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
    }

    public class DTE2 : DTE
    {
    }
}

namespace VSLangProj
{
    public class Reference
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class References : IEnumerable
    {
        private readonly List<Reference> items = new List<Reference>();

        public int Count { get { return items.Count; } }

        public Reference Add(string bstrPath)
        {
            Reference reference = new Reference { Name = System.IO.Path.GetFileNameWithoutExtension(bstrPath), Path = bstrPath };
            items.Add(reference);
            return reference;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class VSProject
    {
        private readonly References references = new References();

        public References References { get { return references; } }
    }
}
