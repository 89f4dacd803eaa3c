using System.IO;
using System.Text.RegularExpressions;
using EnvDTE;
using Telerik.OpenAccess.DSW.Common;

namespace Telerik.OpenAccess.DSW.Core.ProjectDependency
{
    /// <summary>
    /// A project of the host's solution. Kind tells web projects apart; ProjectKind is always the
    /// language kind of the project.
    /// </summary>
    public class VsProject : IVsObject
    {
        private const string VBKindGuid = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
        private const string WebSiteKindGuid = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";
        private const string WebDeploymentKindGuid = "{2CFEAB61-6A3B-4EB8-B523-560B4BEEF521}";
        private const string WebApplicationTypeGuid = "{349C5851-65DF-11DA-9384-00065B846F21}";
        private const string WinFxTypeGuid = "{60DC8134-EBA5-43B8-BCC9-BB4BC16C2548}";

        private Project project;
        private VsObjectKind kind;
        private VsObjectKind projectKind;

        public VsProject(Project project)
        {
            this.project = project;
            ReadKinds();
        }

        #region IVsObject Members

        public string Name
        {
            get { return project.Name; }
        }

        public string FilePath
        {
            get { return project.FullName; }
        }

        public VsObjectKind Kind
        {
            get { return kind; }
        }

        public object OriginalObject
        {
            get { return project; }
        }

        #endregion

        /// <summary>
        /// The language kind of the project.
        /// </summary>
        public VsObjectKind ProjectKind
        {
            get { return projectKind; }
        }

        /// <summary>
        /// The project's folder.
        /// </summary>
        public string FolderPath
        {
            get { return project.Properties.Item("FullPath").Value.ToString(); }
        }

        /// <summary>
        /// The default namespace; a web site has none and uses its name.
        /// </summary>
        public string DefaultNamespace
        {
            get { return kind == VsObjectKind.WebSiteProject ? project.Name : project.Properties.Item("DefaultNamespace").Value.ToString(); }
        }

        /// <summary>
        /// The assembly the active configuration builds.
        /// </summary>
        public string OutputFilePath
        {
            get
            {
                string outputPath = project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
                return Path.Combine(Path.Combine(FolderPath, outputPath), project.Properties.Item("OutputFileName").Value.ToString());
            }
        }

        /// <summary>
        /// Builds the project in the solution's active configuration and waits for the build.
        /// </summary>
        public void Build()
        {
            SolutionBuild solutionBuild = project.DTE.Solution.SolutionBuild;
            solutionBuild.BuildProject(solutionBuild.ActiveConfiguration.Name, project.UniqueName, true);
        }

        /// <summary>
        /// Adds a file on disk to the project.
        /// </summary>
        public void AddFile(string filePath)
        {
            project.ProjectItems.AddFromFile(filePath);
        }

        /// <summary>
        /// Adds a reference to an assembly file.
        /// </summary>
        public void AddReference(string assemblyPath)
        {
            (project.Object as VSLangProj.VSProject).References.Add(assemblyPath);
        }

        private void ReadKinds()
        {
            string kindGuid = project.Kind.ToUpperInvariant();
            bool isVB = kindGuid == VBKindGuid;

            if (kindGuid == WebSiteKindGuid)
            {
                kind = VsObjectKind.WebSiteProject;
                projectKind = project.Properties.Item("CurrentWebsiteLanguage").Value.ToString() == "Visual Basic"
                    ? VsObjectKind.VSVBWebSiteProjectType : VsObjectKind.VSCSharpWebSiteProjectType;
                return;
            }
            if (kindGuid == WebDeploymentKindGuid)
            {
                kind = VsObjectKind.WebDeploymentProject;
                return;
            }

            // Web and WinFX applications are told by the type GUIDs their project file lists.
            string projectFile = File.Exists(project.FullName) ? IOHelper.ReadContentFromFile(project.FullName) : string.Empty;
            string typeGuids = Regex.Match(projectFile, "<ProjectTypeGuids>(.*)</ProjectTypeGuids>").Groups[1].Value.ToUpperInvariant();

            if (typeGuids.Contains(WebApplicationTypeGuid))
            {
                projectKind = isVB ? VsObjectKind.WSVBWebApplicationProjectType : VsObjectKind.CSharpWebApplicationProjectType;
                kind = VsObjectKind.WebProject;
                return;
            }
            if (typeGuids.Contains(WinFxTypeGuid))
            {
                projectKind = isVB ? VsObjectKind.VBWinFxProjectType : VsObjectKind.CSharpWinFxProjectType;
            }
            else if (Regex.IsMatch(projectFile, "<OutputType>(Exe|WinExe)</OutputType>"))
            {
                projectKind = isVB ? VsObjectKind.VBProjectType : VsObjectKind.CSharpProjectType;
            }
            else
            {
                projectKind = isVB ? VsObjectKind.VBClassLibraryProjectType : VsObjectKind.CSharpClassLibraryProjectType;
            }
            kind = projectKind;
        }
    }
}
