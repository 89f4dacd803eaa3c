/*
 * Builds a result project of generated service source files from T4 templates. Each template
 * property reads its file again from disk under TemplateFolderPath on every access, and the
 * project kind decides whether the C# or VB templates are used. Generate adds a data manager built
 * one of two ways (ObjectScope name or domain model name), one collection service interface, and a
 * .svc markup file plus code-behind for each selected entity. RequiredReferences fills its list
 * once per instance, using reference assembly paths that depend on the add-in type.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;
using Telerik.OpenAccess.DSW.Providers.RCS.TemplatesParameters;

namespace Telerik.OpenAccess.DSW.Providers.RCS
{
    public class CollectionServicesProvider : ProviderBase<CollectionServicesProviderParameter>, IConfigurableProvider
    {
        /// <summary>
        /// Backs ConfigType, which the constructor sets to a list holding one connection string
        /// editor.
        /// </summary>
        private List<ConfigEditorTypeBase> configType;
        /// <summary>
        /// Cache for RequiredReferences: the getter fills it only while it is empty, so it is built
        /// at most once for a supported add-in.
        /// </summary>
        private List<string> requiredReferences = new List<string>();

        public CollectionServicesProvider(IDAL dal, VsObjectKind vsObjectKind, IAddin addin)
            : base(dal, vsObjectKind, addin)
        {
            // The editor receives this provider, and it is the only entry in the configuration
            // list.
            List<ConfigEditorTypeBase> lst = new List<ConfigEditorTypeBase>();
            lst.Add(new ConnectionStringConfiguration(this));
            this.ConfigType = lst;
        }        

        public override string ProviderName
        {
            get
            {
                // Generate also uses this value as the name of the result project.
                return "CollectionServices";
            }
        }

        public override List<string> RequiredReferences
        {
            get
            {
                // The getter returns the same list instance each time, so anything a caller adds
                // stays in the cache. For an add-in that is neither Addin09 nor Addin10, the list
                // stays empty.
                if (addin is Addin09 && requiredReferences.Count == 0)
                {
                    // For Addin09, ServiceModel and Runtime.Serialization come from the v3.0
                    // reference folder and ServiceModel.Web comes from v3.5. All three paths sit
                    // under the Program Files folder of the running process.
                    string serviceModelPath =
                       string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.0\System.ServiceModel.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                    string serviceModelWebPath =
                      string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.5\System.ServiceModel.Web.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                    string runtimeSerializationPath =
                        string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.0\System.Runtime.Serialization.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                       
                    requiredReferences.Add(serviceModelPath);
                    requiredReferences.Add(serviceModelWebPath);
                    requiredReferences.Add(runtimeSerializationPath);
                }
                else if (addin is Addin10 && requiredReferences.Count == 0)
                {
                    // For Addin10, all three assemblies come from the .NETFramework\v4.0 reference
                    // folder.
                    string serviceModelPath =
                    string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.ServiceModel.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                    string serviceModelWebPath =
                        string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.ServiceModel.Web.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                     string runtimeSerializationPath =
                        string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.Runtime.Serialization.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                    requiredReferences.Add(serviceModelPath);
                    requiredReferences.Add(serviceModelWebPath);
                    requiredReferences.Add(runtimeSerializationPath);
                }

                // When filled, the list order is ServiceModel, ServiceModel.Web,
                // Runtime.Serialization.
                return requiredReferences;
            }
        }

        /// <summary>
        /// This provider supplies no definition or body template text.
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

        /// <summary>
        /// The setter is private, so the constructor is the only place this is assigned.
        /// </summary>
        public List<ConfigEditorTypeBase> ConfigType
        {
            get { return configType; }
            private set { configType = value; }
        }

        /// <summary>
        /// Nothing is cached, so each read performs file I/O. For example, this reads
        /// "&lt;TemplateFolderPath&gt;\C#\DataManager.t4", while the DM variants below read from a
        /// DM subfolder.
        /// </summary>
        private string CS_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "DataManager.t4"));
            }
        }

        private string CS_DM_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}\\{3}", this.TemplateFolderPath, "C#", "DM", "DataManager.t4"));
            }
        }

        private string VB_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "DataManager.t4"));
            }
        }

        private string VB_DM_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}\\{3}", this.TemplateFolderPath, "VB", "DM", "DataManager.t4"));
            }
        }

        private string CS_Entity
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "Entity.t4"));
            }
        }

        private string VB_Entity
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "Entity.t4"));
            }
        }

        private string CS_CollectionServiceInterface
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "ICollectionService.t4"));
            }
        }

        private string VB_CollectionServiceInterface
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "ICollectionService.t4"));
            }
        }

        private string CS_Entity_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "C#", "Entity.svc.t4"));
            }
        }

        private string VB_Entity_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "VB", "Entity.svc.t4"));
            }
        }

        /// <summary>
        /// Read from the WSVB folder and used only for .svc markup when the project kind is
        /// VisualBasicWeb.
        /// </summary>
        private string WSVB_Entity_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format("{0}\\{1}\\{2}", this.TemplateFolderPath, "WSVB", "Entity.svc.t4"));
            }
        }

        #region IProvider Members

        public override IProviderResultProject Generate(CollectionServicesProviderParameter parameter, List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName)
        {
            // The project is created with this provider and a null second argument, then named
            // "CollectionServices".
            IProviderResultProject project = GetNewResultProject(this, null);
            project.ProjectName = ProviderName;

            // A null or empty domain model name selects the ObjectScope data manager, which is
            // filled from the discoverer's ObjectScope name. Any other value selects the DM
            // template, which is filled with the DAL namespace and the domain model name.
            if (string.IsNullOrEmpty(domainModelName))
            {
                // The C# template is used only for CSharpLibrary and CSharpWebProject. Every other
                // project kind, including VisualBasicWeb, gets the VB template.
                project.ProjectFiles.Add("DataManager" + this.ClassSuffix, project.CreateResultFile(TemplateGenerator.GenerateTemplate(new DataManagerParameters(this.Type == VsObjectKind.CSharpLibrary || this.Type == VsObjectKind.CSharpWebProject ? this.CS_DataManager : this.VB_DataManager, parameter.NameSpace, this.Dicoverer.ObjectScope.ObjectScopeName))));                
            }
            else
            {
                project.ProjectFiles.Add("DataManager" + this.ClassSuffix, project.CreateResultFile(TemplateGenerator.GenerateTemplate(new DataManagerDMParameters(this.Type == VsObjectKind.CSharpLibrary || this.Type == VsObjectKind.CSharpWebProject ? this.CS_DM_DataManager : this.VB_DM_DataManager, parameter.NameSpace, parameter.DalNameSpace, domainModelName))));                
            }

            // Exactly one interface file is added per call, whatever entities are selected.
            project.ProjectFiles.Add("ICollectionService" + this.ClassSuffix, project.CreateResultFile(TemplateGenerator.GenerateTemplate(new CollectionServiceInterfaceParameters(this.Type == VsObjectKind.CSharpLibrary || this.Type == VsObjectKind.CSharpWebProject ? this.CS_CollectionServiceInterface : this.VB_CollectionServiceInterface, parameter.NameSpace))));

            // Files are produced only for selectedEntities, two per entity.
            foreach (IEntity entity in selectedEntities)
            {
                // The markup template has three choices: the C# kinds, VisualBasicWeb (WSVB), or
                // VB otherwise. For an entity "Order", the keys are "Order.svc" here and
                // "Order.svc" plus ClassSuffix below.
                project.ProjectFiles.Add(entity.EntityName + ".svc", project.CreateResultFile(TemplateGenerator.GenerateTemplate(new EntityDefinitionParameters(this.Type == VsObjectKind.CSharpLibrary || this.Type == VsObjectKind.CSharpWebProject ? this.CS_Entity_svc : this.Type == VsObjectKind.VisualBasicWeb ? this.WSVB_Entity_svc : this.VB_Entity_svc, parameter.NameSpace, entity.EntityName))));
                // The code-behind receives the entity's full class name as the class name and its
                // short name as the entity list name.
                project.ProjectFiles.Add(entity.EntityName + ".svc" + this.ClassSuffix, project.CreateResultFile(TemplateGenerator.GenerateTemplate(new EntityServiceParameters(this.Type == VsObjectKind.CSharpLibrary || this.Type == VsObjectKind.CSharpWebProject ? this.CS_Entity : this.VB_Entity, parameter.NameSpace, entity.FullClassName, entity.EntityName))));
            }

            return project;
        }

        #endregion IProvider Members
    }
}
