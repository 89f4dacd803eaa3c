// The host's part of the example: plays Visual Studio by filling the stand-in automation model
// with a copy of the sample solution (SampleDal, SampleWeb, SampleSite).
using System;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;

namespace VsHost
{
    public static class SampleSolution
    {
        private const string CSharpKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        private const string WebSiteKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

        /// <summary>
        /// Copies the sample solution, with the built SampleDal in SampleDal/bin, to a new temporary folder.
        /// </summary>
        public static string CopyToTemp()
        {
            string baseFolder = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "dsw-sample-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sample = Path.Combine(baseFolder, "Sample");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(folder, file.Substring(sample.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string dalOutput = Path.Combine(folder, "SampleDal", "bin");
            Directory.CreateDirectory(dalOutput);
            foreach (string assembly in new[] { "SampleDal.dll", "Telerik.OpenAccess.dll" })
            {
                File.Copy(Path.Combine(baseFolder, assembly), Path.Combine(dalOutput, assembly));
            }
            return folder;
        }

        /// <summary>
        /// A host whose open solution holds the projects in the folder: one with a .csproj is a C#
        /// project, one without is a C# web site.
        /// </summary>
        public static DTE2 Load(string folder)
        {
            DTE2 dte = new DTE2();
            dte.Solution.FullName = Path.Combine(folder, "Sample.sln");
            foreach (string projectFolder in Directory.GetDirectories(folder).OrderBy(f => f))
            {
                string name = Path.GetFileName(projectFolder);
                string projectFile = Directory.GetFiles(projectFolder, "*.csproj").FirstOrDefault();
                Project project = new Project { Name = name, UniqueName = name, FullName = projectFile ?? projectFolder + Path.DirectorySeparatorChar };
                project.Kind = projectFile != null ? CSharpKind : WebSiteKind;
                project.Properties.Add("FullPath", projectFolder + Path.DirectorySeparatorChar);
                project.Properties.Add("DefaultNamespace", name);
                project.Properties.Add("OutputFileName", name + ".dll");
                project.Properties.Add("CurrentWebsiteLanguage", "Visual C#");
                project.ConfigurationManager.ActiveConfiguration.Properties.Add("OutputPath", "bin" + Path.DirectorySeparatorChar);
                AddItems(project, projectFolder);
                dte.Solution.Projects.Add(project);
            }
            return dte;
        }

        /// <summary>
        /// Selects the item of that file name in the Solution Explorer and tells the add-in.
        /// </summary>
        public static void Select(DTE2 dte, string fileName)
        {
            foreach (Project project in dte.Solution.Projects)
            {
                foreach (ProjectItem item in project.ProjectItems)
                {
                    if (item.Name == fileName)
                    {
                        UIHierarchy explorer = (UIHierarchy)dte.Windows.Item(Constants.vsWindowKindSolutionExplorer).Object;
                        explorer.Select(new UIHierarchyItem { Name = item.Name, Object = item });
                    }
                }
            }
            dte.Events.SelectionEvents.RaiseOnChange();
        }

        /// <summary>
        /// Adds the source files of the folder; a file named like an .rlinq model is nested under it.
        /// </summary>
        private static void AddItems(Project project, string projectFolder)
        {
            string[] files = Directory.GetFiles(projectFolder).Where(f => !f.EndsWith("proj")).OrderBy(f => f).ToArray();
            foreach (string file in files.Where(f => f.EndsWith(".rlinq") || !files.Contains(Path.ChangeExtension(f, ".rlinq"))))
            {
                ProjectItem item = project.ProjectItems.AddFromFile(file);
                foreach (string child in files.Where(f => f != file && Path.ChangeExtension(f, ".rlinq") == file))
                {
                    item.ProjectItems.AddFromFile(child);
                }
            }
        }
    }
}
