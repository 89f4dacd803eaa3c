/*
 * Builds the files of a data service project from T4 templates read from disk. Generate asks the
 * DAL for the dependencies of the selected entities and appends them to the caller's
 * selectedEntities list. It names the project after ProviderName, then runs four generators in a
 * fixed sequence: service markup, service code-behind, DataManager and DalDataServiceKeys. Each
 * generator chooses a template by project kind, wraps it in a template-parameters object, renders
 * it through TemplateGenerator and adds the text to the result project under a file name.
 * RequiredReferences separately supplies framework assembly paths, built once per instance
 * according to the add-in type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;
using Telerik.OpenAccess.DSW.Providers.ADS.TemplatesParameters;

namespace Telerik.OpenAccess.DSW.Providers.ADS
{
    /// <summary>
    /// Besides generation, it exposes ConfigType to the configuration editor through
    /// IConfigurableProvider, while DefinitionTemplate and BodyTemplate are always empty strings
    /// here.
    /// </summary>
    public class AstoriaProvider : ProviderBase<AstoriaProviderParameter>, IConfigurableProvider
    {
        #region Private and Protected Attributes

        /// <summary>
        /// Cache behind RequiredReferences: it is filled on the first read when the add-in is
        /// Addin09 or Addin10, and it stays empty otherwise.
        /// </summary>
        private List<string> requiredReferences = new List<string>();
        /// <summary>
        /// Assigned once, in the constructor, through the private ConfigType setter.
        /// </summary>
        private List<ConfigEditorTypeBase> configType;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the Provider
        /// </summary>
        /// <param name="dal"></param>
        /// <param name="vsObjectKind"></param>
        public AstoriaProvider(IDAL dal, VsObjectKind vsObjectKind, IAddin addin)
            : base(dal, vsObjectKind, addin)
        {
            // Configuring the configurable types for the concrete provider.
            List<ConfigEditorTypeBase> baseClassList = new List<ConfigEditorTypeBase>();
            // The connection-string editor is the only configurable type, and it receives this
            // provider instance.
            baseClassList.Add(new ConnectionStringConfiguration(this));
            ConfigType = baseClassList;
            
        }
        #endregion Constructors

        #region Props
        /// <summary>
        /// Name to identify the Provider
        /// </summary>
        public override string ProviderName
        {
            // Generate also copies this value into the result project's ProjectName.
            get { return "AstoriaService"; }
        }

        public override List<string> RequiredReferences
        {
            get
            {
                // The add-in type chooses the reference folder: Addin09 takes the v3.5 reference
                // assemblies and Addin10 the .NETFramework v4.0 ones.
                if (addin is Addin09)
                {
                    // The Count check means the paths are built only once. Later reads return the
                    // same list instance, so anything a caller adds to it shows up on every later
                    // read.
                    if (requiredReferences.Count == 0)
                    {
                        // Each path is rooted at the Program Files special folder, e.g.
                        // <ProgramFiles>\Reference
                        // Assemblies\Microsoft\Framework\v3.5\System.Data.Entity.dll.
                        string pathSystemDataEntity = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\v3.5\\System.Data.Entity.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemData_Services = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\v3.5\\System.Data.Services.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemData_Services_Client = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\v3.5\\System.Data.Services.Client.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        // System.ServiceModel comes from the v3.0 folder, while the other four
                        // assemblies come from v3.5.
                        string pathSystemService_Model = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\v3.0\\System.ServiceModel.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemService_Model_Web = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\v3.5\\System.ServiceModel.Web.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        requiredReferences.Add(pathSystemDataEntity);
                        requiredReferences.Add(pathSystemData_Services);
                        requiredReferences.Add(pathSystemData_Services_Client);
                        requiredReferences.Add(pathSystemService_Model);
                        requiredReferences.Add(pathSystemService_Model_Web);
                    }
                        
                }
                else if (addin is Addin10)
                {
                    if (requiredReferences.Count == 0)
                    {
                        // In this branch all five assemblies come from the same .NETFramework\v4.0
                        // folder.
                        string pathSystemDataEntity = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\.NETFramework\\v4.0\\System.Data.Entity.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemData_Services = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\.NETFramework\\v4.0\\System.Data.Services.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemData_Services_Client = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\.NETFramework\\v4.0\\System.Data.Services.Client.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemService_Model = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\.NETFramework\\v4.0\\System.ServiceModel.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        string pathSystemService_Model_Web = string.Format("{0}\\Reference Assemblies\\Microsoft\\Framework\\.NETFramework\\v4.0\\System.ServiceModel.Web.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        requiredReferences.Add(pathSystemDataEntity);
                        requiredReferences.Add(pathSystemData_Services);
                        requiredReferences.Add(pathSystemData_Services_Client);
                        requiredReferences.Add(pathSystemService_Model);
                        requiredReferences.Add(pathSystemService_Model_Web);
                    }
                }

                // For any other add-in type this is the empty cached list.
                return requiredReferences;
            }
        }

        /// <summary>
        /// Both templates are fixed empty strings, because this provider renders only through the
        /// private T4 template properties below.
        /// </summary>
        public string DefinitionTemplate { get { return string.Empty; } }
        
        public string BodyTemplate { get { return string.Empty; } }
        
        public List<ConfigEditorTypeBase> ConfigType
        {
            get { return configType; }
            private set { configType = value; }
        }

        #region T4 Templates

        /// <summary>
        /// Each template property rereads its file on every access, so the next generation picks up
        /// edits to the template files on disk. The path is TemplateFolderPath, then a language
        /// folder (C#, VB or WSVB), then the file name.
        /// </summary>
        private string CS_WebDataService
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "WebDataService.t4")); }
        }

        private string VB_WebDataService
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "WebDataService.t4")); }
        }

        private string CS_DataManager
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "DataManager.t4")); }
        }

        private string CS_DM_DataManager
        {
            // The DM subfolder holds the DataManager variant used when a domain model name is
            // given.
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}\\{3}", this.TemplateFolderPath, "C#", "DM", "DataManager.t4")); }
        }

        private string VB_DataManager
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "DataManager.t4")); }
        }

        private string VB_DM_DataManager
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}\\{3}", this.TemplateFolderPath, "VB", "DM", "DataManager.t4")); }
        }

        private string CS_DalDataServiceKeys
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "DalDataServiceKeys.t4")); }
        }

        private string VB_DalDataServiceKeys
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "DalDataServiceKeys.t4")); }
        }

        private string CS_WebDataService_svc
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "WebDataService.svc.t4")); }
        }

        private string VB_WebDataService_svc
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "WebDataService.svc.t4")); }
        }

        /// <summary>
        /// The WSVB folder is read only for the .svc markup of WSVBWebApplication projects, because
        /// their code-behind uses the VB template.
        /// </summary>
        private string WSVB_WebDataService_svc
        {
            get { return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "WSVB", "WebDataService.svc.t4")); }
        }
       
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// selectedEntities is modified in place: dependencies found by the DAL are appended to it,
        /// and the enlarged list feeds the markup, code-behind and DataManager files. The entities
        /// list goes unchanged to the DalDataServiceKeys file.
        /// </summary>
        public override IProviderResultProject Generate(AstoriaProviderParameter parameters, List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName)
        {
            // The new result project carries the dependencies of the selected entities in
            // EntitiesDependencies.
            IProviderResultProject resultProject = base.GetNewResultProject(this, Dal.GetDependencies(selectedEntities));

            // A null or empty dependency list leaves selectedEntities untouched.
            if (resultProject.EntitiesDependencies != null && resultProject.EntitiesDependencies.Count > 0)
            {
                selectedEntities.AddRange(resultProject.EntitiesDependencies);
            }
            resultProject.ProjectName = this.ProviderName;

            //Generating:
            //-WebDataService
            //-DataManager
            //-DalDataServiceKeys
            resultProject = GenerateProjectFiles(resultProject, selectedEntities, entities, parameters, domainModelName);

            return resultProject;
        }

        /// <summary>
        /// Runs the four generators on one result project. Each adds one file and hands the same
        /// project back, so the assignments simply chain it through.
        /// </summary>
        private IProviderResultProject GenerateProjectFiles(IProviderResultProject resultProject, List<IEntity> selectedEntities, List<IEntity> entities, AstoriaProviderParameter parameters, string domainModelName)
        {
            resultProject = GenerateServiceMarkUpFile(resultProject, selectedEntities, parameters);
            resultProject = GenerateServiceCodeBehindFile(resultProject, selectedEntities, parameters);
            resultProject = GenerateDataManagerFile(resultProject, selectedEntities, parameters, domainModelName);
            resultProject = GenerateDalDataServiceKeysFile(resultProject, entities, parameters);

            return resultProject;
        }

        /// <summary>
        /// Writes the .svc markup file named after the service, e.g. a parameters.Name of Orders
        /// gives Orders.svc. Project kinds outside the four cases leave templateContent empty, and
        /// the file is still rendered from that empty template.
        /// </summary>
        private IProviderResultProject GenerateServiceMarkUpFile(IProviderResultProject resultProject, List<IEntity> selectedEntities, AstoriaProviderParameter parameters)
        {
            string fileName = string.Empty;
            TemplateParametersBase templateParameters = null;
            string templateContent = string.Empty;

            switch (resultProject.Type)
            {
                case VsObjectKind.CSharpClassLibraryProjectType:
                    templateContent = CS_WebDataService_svc;
                    break;
                case VsObjectKind.VBClassLibraryProjectType:
                    templateContent = VB_WebDataService_svc;
                    break;
                case VsObjectKind.CSharpWebApplicationProjectType:
                    templateContent = CS_WebDataService_svc;
                    break;
                case VsObjectKind.WSVBWebApplicationProjectType:
                    templateContent = WSVB_WebDataService_svc;
                    break;
            }

            fileName = string.Format("{0}.svc", parameters.Name);

            templateParameters = new ServiceDefinitionParameters(
                templateContent,
                parameters.NameSpace,
                parameters.Name);

            resultProject = GenerateContent(resultProject, templateParameters, fileName);

            return resultProject;
        }

        /// <summary>
        /// Writes the code-behind, named parameters.Name plus .svc plus ClassSuffix. For
        /// WSVBWebApplication projects it picks the VB template, unlike the markup step, which
        /// reads the WSVB folder.
        /// </summary>
        private IProviderResultProject GenerateServiceCodeBehindFile(IProviderResultProject resultProject, List<IEntity> selectedEntities, AstoriaProviderParameter parameters)
        {
            string fileName = string.Empty;
            TemplateParametersBase templateParameters = null;
            string templateContent = string.Empty;

            switch (resultProject.Type)
            {
                //Defines the template content based on the target
                // language, C# or VB.NET
                case VsObjectKind.CSharpClassLibraryProjectType:
                    templateContent = CS_WebDataService;
                    break;
                case VsObjectKind.VBClassLibraryProjectType:
                    templateContent = VB_WebDataService;
                    break;
                case VsObjectKind.CSharpWebApplicationProjectType:
                    templateContent = CS_WebDataService;
                    break;
                case VsObjectKind.WSVBWebApplicationProjectType:
                    templateContent = VB_WebDataService;
                    break;
            }

            // For example, Orders with a ClassSuffix of .cs would give Orders.svc.cs.
            fileName = string.Format("{0}.svc{1}", parameters.Name, this.ClassSuffix);

            templateParameters = new ConcreteServiceParameters(
                templateContent,
                parameters.NameSpace,
                parameters.Name);

            resultProject = GenerateContent(resultProject,
                templateParameters, fileName);

            return resultProject;
        }

        /// <summary>
        /// A non-empty domainModelName switches both the template (DM subfolder) and the parameters
        /// class. The switch and the check below test the same condition, so the DM template is
        /// always paired with DataManagerDMParameters and the plain one with DataManagerParameters.
        /// </summary>
        private IProviderResultProject GenerateDataManagerFile(IProviderResultProject resultProject, List<IEntity> selectedEntities, AstoriaProviderParameter parameters, string domainModelName)
        {
            string fileName = string.Empty;
            TemplateParametersBase templateParameters = null;
            string templateContent = string.Empty;

            switch (resultProject.Type)
            {
                case VsObjectKind.CSharpClassLibraryProjectType:
                    if (!string.IsNullOrEmpty(domainModelName))
                    {
                        templateContent = CS_DM_DataManager;
                    }
                    else
                    {
                        templateContent = CS_DataManager;
                    }
                    break;
                case VsObjectKind.VBClassLibraryProjectType:
                    if (!string.IsNullOrEmpty(domainModelName))
                    {
                        templateContent = VB_DM_DataManager;
                    }
                    else
                    {
                        templateContent = VB_DataManager;
                    }
                    break;
                case VsObjectKind.CSharpWebApplicationProjectType:
                    if (!string.IsNullOrEmpty(domainModelName))
                    {
                        templateContent = CS_DM_DataManager;
                    }
                    else
                    {
                        templateContent = CS_DataManager;
                    }
                    break;
                case VsObjectKind.WSVBWebApplicationProjectType:
                    if (!string.IsNullOrEmpty(domainModelName))
                    {
                        templateContent = VB_DM_DataManager;
                    }
                    else
                    {
                        templateContent = VB_DataManager;
                    }
                    break;
            }

            // The name carries no service prefix, so the DataManager file is always DataManager
            // plus ClassSuffix, whatever the service is called.
            fileName = string.Format("DataManager{0}", this.ClassSuffix);
            if (string.IsNullOrEmpty(domainModelName))
            {
                // Without a domain model, the template gets the object scope name from
                // Dicoverer.ObjectScope instead of a DAL namespace and domain model name.
                templateParameters = new DataManagerParameters(templateContent, parameters.NameSpace, Dicoverer.ObjectScope.ObjectScopeName, selectedEntities);
            }
            else
            {
                templateParameters = new DataManagerDMParameters(templateContent, parameters.NameSpace, parameters.DalNameSpace, domainModelName,selectedEntities);
            }

            resultProject = GenerateContent(resultProject, templateParameters, fileName);

            return resultProject;
        }

        /// <summary>
        /// Chooses by parameters.DalProjectKind, the DAL project's kind, rather than the service
        /// project's type, because this file goes into DalDataServiceKeysFiles instead of
        /// ProjectFiles. fileName first holds only the extension. An unlisted kind leaves it empty,
        /// which gives a name of just DalDataServiceKeys and an empty template.
        /// </summary>
        private IProviderResultProject GenerateDalDataServiceKeysFile(IProviderResultProject resultProject, List<IEntity> entities, AstoriaProviderParameter parameters)
        {
            string templateContent = string.Empty;
            string fileName = string.Empty;

            switch (parameters.DalProjectKind)
            {
                case VsObjectKind.CSharpProjectType:
                    fileName = ".cs";
                    templateContent = CS_DalDataServiceKeys;
                    break;
                case VsObjectKind.VBProjectType:
                    fileName = ".vb";
                    templateContent = VB_DalDataServiceKeys;
                    break;
                case VsObjectKind.VSCSharpWebSiteProjectType:
                    fileName = ".cs";
                    templateContent = CS_DalDataServiceKeys;
                    break;
                case VsObjectKind.VSVBWebSiteProjectType:
                    fileName = ".vb";
                    templateContent = VB_DalDataServiceKeys;
                    break;
                case VsObjectKind.WSCSharpWebApplicationProjectType:
                    fileName = ".cs";
                    templateContent = CS_DalDataServiceKeys;
                    break;
                case VsObjectKind.WSVBWebApplicationWinFxProjectType:
                    fileName = ".vb";
                    templateContent = VB_DalDataServiceKeys;
                    break;
                case VsObjectKind.CSharpWinFxProjectType:
                    fileName = ".cs";
                    templateContent = CS_DalDataServiceKeys;
                    break;
                case VsObjectKind.VBWinFxProjectType:
                    fileName = ".vb";
                    templateContent = VB_DalDataServiceKeys;
                    break;
                case VsObjectKind.CSharpClassLibraryProjectType:
                    fileName = ".cs";
                    templateContent = CS_DalDataServiceKeys;
                    break;
                case VsObjectKind.VBClassLibraryProjectType:
                    fileName = ".vb";
                    templateContent = VB_DalDataServiceKeys;
                    break;
            }

            // For example, a VB DAL project yields DalDataServiceKeys.vb.
            fileName = string.Format("{0}{1}", "DalDataServiceKeys", fileName);

            // Rendered with the DAL namespace and the full entity list, not the selected entities.
            TemplateParametersBase templateParameters = new DalDataServiceKeysParameters(templateContent, parameters.DalNameSpace, entities);


            // Same rendering as GenerateContent, but the file is stored in
            // DalDataServiceKeysFiles.
            string result = TemplateGenerator.GenerateTemplate(templateParameters);
            IProviderResultFile resultFile = resultProject.CreateResultFile(result);
            resultProject.DalDataServiceKeysFiles.Add(fileName, resultFile);

            return resultProject;
        }

        /// <summary>
        /// Shared by the three service-project generators: it renders the parameters' template,
        /// wraps the text in a result file and stores that file in ProjectFiles under fileName.
        /// </summary>
        private IProviderResultProject GenerateContent(IProviderResultProject resultProject, TemplateParametersBase templateParameters, string fileName)
        {
            string result = TemplateGenerator.GenerateTemplate(templateParameters);
            IProviderResultFile resultFile = resultProject.CreateResultFile(result);
            resultProject.ProjectFiles.Add(fileName, resultFile);
            return resultProject;
        }

        #endregion Methods

    }
}
