/*
 * Builds the generated project for an Atom feed service by rendering four T4 templates into one
 * result project. Generate first copies each selected entity's title and description property
 * names onto the entity. It then calls the file generators in a fixed order: data manager, .svc
 * markup, code-behind, then interface. Each generator picks a template by the result project's
 * kind, wraps it with a parameter object and hands it to GenerateContent, which renders it and
 * stores the output under its file name. Templates are read from TemplateFolderPath on every
 * access, so edits to the .t4 files are seen without a restart.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers.APS.TemplatesParameters;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;

namespace Telerik.OpenAccess.DSW.Providers.APS
{
    /// <summary>
    /// Provider that writes four files for an Atom feed service: data helper, .svc markup,
    /// code-behind and contract.
    /// </summary>
    public class ATOMPubProvider : ProviderBase<ATOMPubProviderParameter>, IConfigurableProvider
    {
        /// <summary>
        /// Backing list for ConfigType; the constructor fills it, and it stays private-set.
        /// </summary>
        List<ConfigEditorTypeBase> configType;
        /// <summary>
        /// Cache for RequiredReferences; it starts empty and is filled once, on the first read.
        /// </summary>
        List<string> requiredReferences = new List<string>();


        /// <summary>
        /// The provider offers a single configuration editor, a connection-string editor that is
        /// given this provider.
        /// </summary>
        public ATOMPubProvider(IDAL dal, VsObjectKind vsObjectKind, IAddin addin)
            : base(dal, vsObjectKind, addin)
        {
            
            this.ConfigType = new List<ConfigEditorTypeBase> { 
                new ConnectionStringConfiguration(this)};

        }

        #region Provider Name
        public override string ProviderName
        {
            get
            {
                return "ATOMServicer";
            }
        }

        /// <summary>
        /// Returns the three assembly paths generated code needs, under the Program Files Reference
        /// Assemblies folder.
        /// </summary>
        public override List<string> RequiredReferences
        {
            get
            {
                string serviceModelPath;
                string webPath;
                string runtimeSerializationPath;
                // The addin type picks the folder layout: v3.0/v3.5 paths for Addin09,
                // .NETFramework\v4.0 paths for Addin10.
                if (addin is Addin09)
                {
                    // The list fills only while empty, so repeated reads do not add duplicates,
                    // and the first addin branch to run fixes the contents. For any other addin
                    // type the list is returned empty.
                    if (requiredReferences.Count == 0)
                    {
                        serviceModelPath = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.0\System.ServiceModel.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        webPath = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.5\System.ServiceModel.Web.dll",
                        Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        runtimeSerializationPath = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.0\System.Runtime.Serialization.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        requiredReferences.Add(serviceModelPath);
                        requiredReferences.Add(webPath);
                        requiredReferences.Add(runtimeSerializationPath);
                    }

                }
                else if (addin is Addin10)
                {
                    if (requiredReferences.Count == 0)
                    {
                        serviceModelPath = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.ServiceModel.dll",
                                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        webPath = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.ServiceModel.Web.dll",
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        runtimeSerializationPath = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.Runtime.Serialization.dll",
                                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        requiredReferences.Add(serviceModelPath);
                        requiredReferences.Add(webPath);
                        requiredReferences.Add(runtimeSerializationPath);
                    }
                }
                return requiredReferences;
            }

        }
        #endregion

        #region Provider Templates
        /// <summary>
        /// Both templates are empty strings; this provider renders its own templates in the
        /// Generate path instead.
        /// </summary>
        public string DefinitionTemplate
        {
            get
            {
                return string.Empty;
            }
        }
        public string BodyTemplate
        {
            get
            {
                return string.Empty;
            }
        }

        public List<ConfigEditorTypeBase> ConfigType
        {
            get { return configType; }
            private set { configType = value; }
        }

        #endregion

        #region templates
        /// <summary>
        /// Each template property rebuilds its path and reads the file on every get. For example,
        /// CS_DataManager reads TemplateFolderPath\C#\DataManager.t4.
        /// </summary>
        string CS_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath, "C#", "DataManager.t4"));

            }
        }
        /// <summary>
        /// Domain-model variant in the DM subfolder, used when a domain model name is given.
        /// </summary>
        string CS_DM_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}\\{3}",TemplateFolderPath, "C#", "DM","DataManager.t4"));

            }
        }
        string VB_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath, "VB", "DataManager.t4"));


            }
        }

        string VB_DM_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}\\{3}",TemplateFolderPath, "VB", "DM","DataManager.t4"));


            }
        }

        string CS_WebDataService
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath , "C#","Service.t4"));


            }
        }

        string CS_WebDataServiceInterface
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath, "C#", "IService.t4"));


            }
        }
        string VB_WebDataServiceInterface
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath, "VB", "IService.t4"));


            }
        }

        string VB_WebDataService
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath ,"VB","Service.t4"));


            }
        }
        string CS_WebDataService_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath,"C#","Service.svc.t4"));


            }
        }
        string VB_WebDataService_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath, "VB", "Service.svc.t4"));


            }
        }

        /// <summary>
        /// Markup template from the WSVB folder, used only for Visual Basic class libraries.
        /// </summary>
        string WSVB_Service_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", TemplateFolderPath, "WSVB", "Service.svc.t4"));


            }
        }


        #endregion

        /// <summary>
        /// Entry point of this provider. Feed fields are set on the selected entities before any file
        /// is written, because the code-behind template reads them.
        /// </summary>
        public override IProviderResultProject Generate(ATOMPubProviderParameter parameters, List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName)
        {
            foreach (var item in selectedEntities)
            {
                // Find returns the first property flagged IsTitle, so with two flagged properties
                // the first one wins. With none flagged, the feed title is an empty string.
                item.EntityFeedTitle = item.Properties.Find(p => p.IsTitle) == null ? string.Empty : item.Properties.Find(p => p.IsTitle).Name;
                // Same rule for the description: first IsDescription property's name, or empty.
                item.EntityFeedDescription = item.Properties.Find(p => p.IsDescription) == null ? string.Empty : item.Properties.Find(p => p.IsDescription).Name;
            }




            // The result project is named after ProviderName, "ATOMServicer".
            IProviderResultProject resultProject = base.GetNewResultProject(this, null);

            resultProject.ProjectName = ProviderName;
            resultProject = GenerateProjectFiles(resultProject, parameters, selectedEntities, domainModelName);

            return resultProject;
        }
        /// <summary>
        /// The calls run in a fixed order, each adding one file to the same result project. With
        /// Name "Feed", the keys are "DataManager"+ClassSuffix, "Feed.svc", "Feed.svc"+ClassSuffix
        /// and "IFeed"+ClassSuffix.
        /// </summary>
        private IProviderResultProject GenerateProjectFiles(IProviderResultProject resultProject, ATOMPubProviderParameter parameters, List<IEntity> selectedEntities, string domainModelName)
        {

            
            
            resultProject = GenerateDataManagerFile(resultProject, parameters, selectedEntities, domainModelName);
            resultProject = GenerateServiceMarkUpFile(resultProject, parameters, selectedEntities);
            resultProject = GenerateServiceCodeBehind(resultProject, parameters, selectedEntities);
            resultProject = GenerateServiceInterface(resultProject, parameters);

            return resultProject;
        }

        private IProviderResultProject GenerateServiceInterface(IProviderResultProject resultProject, ATOMPubProviderParameter parameters)
        {
             
            string fileName = string.Empty;
            CommonTemplateParameters templateParameters = null;


            string template = string.Empty;
            // Web sites and class libraries share a template per language. For any other project
            // kind the template stays empty and is still rendered.
            switch (resultProject.Type)
            {
                case VsObjectKind.CSharpWebSite:
                    template = CS_WebDataServiceInterface;
                    break;
                case VsObjectKind.VisualBasicWebSite:
                    template = VB_WebDataServiceInterface;
                    break;
                case VsObjectKind.CSharpLibrary:
                    template = CS_WebDataServiceInterface;
                    break;
                case VsObjectKind.VisualBasicLibrary:
                    template = VB_WebDataServiceInterface;
                    break;
            }

            // The interface file name is the service name prefixed with "I" plus ClassSuffix.
            fileName = string.Format("I{0}{1}", parameters.Name, ClassSuffix);
            templateParameters = new ServiceInterfaceParameters(template, parameters.NameSpace, parameters.Name);
            resultProject = GenerateContent(resultProject, templateParameters, fileName);

            return resultProject;
        }

        private IProviderResultProject GenerateServiceCodeBehind(IProviderResultProject resultProject, ATOMPubProviderParameter parameters, List<IEntity> selectedEntities)
        {


            string fileName = string.Empty;
            CommonTemplateParameters templateParameters = null;

            string template = string.Empty;
            switch (resultProject.Type)
            {
                case VsObjectKind.CSharpWebSite:
                    template = CS_WebDataService;
                    break;
                case VsObjectKind.VisualBasicWebSite:
                    template = VB_WebDataService;
                    break;
                case VsObjectKind.CSharpLibrary:
                    template = CS_WebDataService;
                    break;
                case VsObjectKind.VisualBasicLibrary:
                    template = VB_WebDataService;
                    break;

            }

            // The code-behind name adds ClassSuffix after ".svc", so it pairs with the markup file
            // written before it.
            fileName = string.Format("{0}.svc{1}", parameters.Name, ClassSuffix);
            // The selected entities go to the template, which reads the feed title and description
            // that Generate set on them.
            templateParameters = new ConcreteServiceParameters(template, parameters.NameSpace, parameters.Name, selectedEntities);
            resultProject = GenerateContent(resultProject, templateParameters, fileName);

            return resultProject;
        }

        private IProviderResultProject GenerateServiceMarkUpFile(IProviderResultProject resultProject, ATOMPubProviderParameter parameters, List<IEntity> selectedEntities)
        {
            
            string fileName = string.Empty;
            CommonTemplateParameters templateParameters = null;
        

            string template = string.Empty;

            switch (resultProject.Type)
            {
                case VsObjectKind.CSharpWebSite:
                    template = CS_WebDataService_svc;
                    break;
                case VsObjectKind.VisualBasicWebSite:
                    template = VB_WebDataService_svc;
                    break;
                case VsObjectKind.CSharpLibrary:
                    template = CS_WebDataService_svc;
                    break;
                case VsObjectKind.VisualBasicLibrary:
                    // Visual Basic libraries take the WSVB markup template, while Visual Basic web
                    // sites take the VB one.
                    template = WSVB_Service_svc;
                    break;
            }


            // The markup file has no ClassSuffix; it is the service entry file itself.
            fileName = string.Format("{0}.svc", parameters.Name);
            templateParameters = new ServiceDefinitionParameters(template, parameters.NameSpace, parameters.Name);
            resultProject = GenerateContent(resultProject, templateParameters, fileName);

            return resultProject;
        }


        private IProviderResultProject GenerateDataManagerFile(IProviderResultProject resultProject, ATOMPubProviderParameter parameters, List<IEntity> selectedEntities, string domainModelName)
        {
            


            string fileName = string.Empty;
            CommonTemplateParameters templateParameters = null;


            string template = string.Empty;

            switch (resultProject.Type)
            {
                case VsObjectKind.CSharpWebSite:
                    // A null or empty domain model name selects the plain data manager template,
                    // and any other value selects the DM variant.
                    template = string.IsNullOrEmpty(domainModelName) ? CS_DataManager : CS_DM_DataManager;
                    break;
                case VsObjectKind.VisualBasicWebSite:
                    template = string.IsNullOrEmpty(domainModelName) ? VB_DataManager : VB_DM_DataManager;
                    break;
                case VsObjectKind.CSharpLibrary:
                    template = string.IsNullOrEmpty(domainModelName) ? CS_DataManager : CS_DM_DataManager;
                    break;
                case VsObjectKind.VisualBasicLibrary:
                    template = string.IsNullOrEmpty(domainModelName) ? VB_DataManager : VB_DM_DataManager;
                    break;
            }
            fileName = string.Format("DataManager{0}", ClassSuffix);

            // The same test chooses the parameters. The plain template gets the discovered object
            // scope name, and the DM template gets the DAL namespace and the model name.
            if (string.IsNullOrEmpty(domainModelName))
            {
                templateParameters = new DataManagerParameters(template, parameters.NameSpace, Dicoverer.ObjectScope.ObjectScopeName);
            }
            else
            {
                templateParameters = new DataManagerDMParameters(template, parameters.NameSpace, parameters.DalNameSpace, domainModelName);
            }
            

            resultProject = GenerateContent(resultProject, templateParameters, fileName);

            return resultProject;
        }

        /// <summary>
        /// Renders the template with its parameters, wraps the text as a result file and adds it to
        /// the project under fileName. The same project instance is returned for chaining.
        /// </summary>
        private IProviderResultProject GenerateContent(IProviderResultProject resultProject, TemplateParametersBase templateParameters, string fileName)
        {
            
            string content = TemplateGenerator.GenerateTemplate(templateParameters);
            IProviderResultFile providerResultFile = resultProject.CreateResultFile(content);

            resultProject.ProjectFiles.Add(fileName, providerResultFile);

            return resultProject;
        }
    }
}
