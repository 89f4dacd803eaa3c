// The host's part of the example: a console program playing Visual Studio for the add-in.
// Usage: VsHost wizard | VsHost menu CAPTION...
using System;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;

namespace VsHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Accepts "wizard" alone, or "menu" followed by at least one caption. Anything else,
            // including a bare "menu", prints the usage and exits with 2.
            if (args.Length == 0 || (args[0] != "wizard" && (args[0] != "menu" || args.Length < 2)))
            {
                Console.WriteLine("Usage: VsHost wizard | VsHost menu CAPTION...");
                return 2;
            }
            string folder = SampleSolution.CopyToTemp();
            DTE2 dte = SampleSolution.Load(folder);
            DSWAddIn.Connect connect = new DSWAddIn.Connect();
            Array custom = new object[0];
            // The add-in is connected in UI-setup mode before either branch, so whatever it
            // registers on connection is in place for Exec or for the menu lookup below.
            connect.OnConnection(dte, ext_ConnectMode.ext_cm_UISetup, new AddIn { ProgID = "DSWAddIn.Connect" }, ref custom);

            if (args[0] == "wizard")
            {
                object varIn = null, varOut = null;
                bool handled = false;
                // The full command name is the add-in's ProgID, a dot, and the command name, which
                // is the form Commands2.AddNamedCommand2 gives to names.
                connect.Exec("DSWAddIn.Connect.DSWAddIn", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            }
            else
            {
                // Selecting first raises the selection change, so the add-in sees the .rlinq item
                // selected before the menu control is clicked.
                SampleSolution.Select(dte, "EntitiesModel.rlinq");
                // For args "menu A B", the walk goes from the Item bar to its "Data Services
                // Wizard" popup, then to control A in that popup, then to B inside A, and clicks
                // B.
                FindControl(((CommandBars)dte.CommandBars)["Item"], args.Skip(1).ToArray()).Execute();
            }

            Console.WriteLine("Solution folder: " + folder);
            foreach (Project project in dte.Solution.Projects)
            {
                Console.WriteLine(project.Name);
                foreach (ProjectItem item in project.ProjectItems)
                {
                    Console.WriteLine("  item: " + item.Name);
                }
                // This cast succeeds for every project, web sites included, because each project
                // here gets a VSProject as its Object.
                foreach (VSLangProj.Reference reference in ((VSLangProj.VSProject)project.Object).References)
                {
                    Console.WriteLine("  reference: " + reference.Path);
                }
            }
            return 0;
        }

        /// <summary>
        /// The control reached from the bar through the given captions, the add-in's popup first.
        /// </summary>
        public static CommandBarControl FindControl(CommandBar bar, params string[] captions)
        {
            // Single throws if there is no control with that caption or more than one. A later
            // step throws likewise, or fails the cast when a caption before the last names a
            // button rather than a popup.
            CommandBarControl control = bar.Controls.Cast<CommandBarControl>().Single(c => c.Caption == "Data Services Wizard");
            foreach (string caption in captions)
            {
                control = ((CommandBarPopup)control).Controls.Cast<CommandBarControl>().Single(c => c.Caption == caption);
            }
            return control;
        }
    }
}
