/*
 * Generates the file set for a WCF service endpoint from T4 templates. Generate reads each
 * template from disk for the project's language, wraps it in one of the parameter classes, renders
 * it through TemplateGenerator and stores the text under a file name in a result project. The
 * service configuration fragment is rendered too but kept in BodyTemplate rather than in the
 * project, so callers must read it after Generate. The constructor fixes the two configuration
 * editors exposed through ConfigType. RequiredReferences builds the WCF assembly paths for the
 * active add-in on first read and reuses them afterwards.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Providers;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;

namespace Telerik.OpenAccess.DSW.Providers.WES
{
    /// <summary>
    /// This provider exports a Windows Communication Server Managment function that represents a WES end point
    /// </summary>
    public class WCFEndPointProvider : ProviderBase<WCFEndPointProviderParameter>, IConfigurableProvider
    {
        /// <summary>
        /// Filled lazily by RequiredReferences; an empty list means the assembly paths have not
        /// been built yet.
        /// </summary>
        private List<string> requiredReferences;
        /// <summary>
        /// Holds the rendered service configuration from the last Generate call; it is null until
        /// Generate has run, since it has no initializer.
        /// </summary>
        string bodyTemplate;
        /// <summary>
        /// Backing list for ConfigType, assigned once in the constructor.
        /// </summary>
        List<ConfigEditorTypeBase> configTypes;

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the WCFEndPointProvider class
        /// </summary>
        /// <param name="dal">Specific data persistence layer info that defines what sort of methods are webserviced</param>
        /// <param name="vsObjectKind">The Visual Studio project type that this file will be added to.</param>
        /// <param name="addin">AddIn type in version 1 and 2.</param>
        public WCFEndPointProvider(IDAL dal, VsObjectKind vsObjectKind, IAddin addin)
            : base(dal, vsObjectKind, addin)
        {
            // Starts empty so that RequiredReferences knows to build the assembly paths on its
            // first read.
            requiredReferences = new List<string>();
            List<ConfigEditorTypeBase> config = new List<ConfigEditorTypeBase>();
            // Each editor is constructed with a reference to this provider, and ConfigType exposes
            // them in the order they are added here.
            config.Add(new ServiceModelConfiguration(this));
            config.Add(new ConnectionStringConfiguration(this));
            this.ConfigType = config;
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Gets the name of the provider.
        /// </summary>
        /// <value>The name of the provider.</value>
        public override string ProviderName
        {
            get
            {
                // Also used as the ProjectName of every result project that Generate builds.
                return "WCFEndPoint";
            }
        }

        /// <summary>
        /// Returns full paths of the System.ServiceModel and System.Runtime.Serialization reference
        /// assemblies matching the add-in: the v3.0 folder for Addin09 and the .NETFramework v4.0
        /// folder for Addin10. For any other add-in the list stays empty. The paths are built once,
        /// and later reads return the same list instance.
        /// </summary>
        public override List<string> RequiredReferences
        {
            get
            {
                if (this.addin is Addin09)
                {
                    // Count == 0 acts as the build-once guard; a second read finds two entries and
                    // goes straight to the return.
                    if (this.requiredReferences.Count == 0)
                    {
                        // Example: with ProgramFiles resolving to C:\Program Files, serviceModel
                        // becomes C:\Program Files\Reference
                        // Assemblies\Microsoft\Framework\v3.0\System.ServiceModel.dll.
                        string serviceModel = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.0\System.ServiceModel.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)),
                                 runtimeSerialization = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\v3.0\System.Runtime.Serialization.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        requiredReferences.Add(serviceModel);
                        requiredReferences.Add(runtimeSerialization);
                    }
                }
                else if (this.addin is Addin10)
                {
                    if (this.requiredReferences.Count == 0)
                    {
                        // Same pattern as the Addin09 branch, but under
                        // Framework\.NETFramework\v4.0.
                        string serviceModel = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.ServiceModel.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)),
                                 runtimeSerialization = string.Format(@"{0}\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.0\System.Runtime.Serialization.dll", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                        requiredReferences.Add(serviceModel);
                        requiredReferences.Add(runtimeSerialization);
                    }
                }

                // Callers get the field itself, so any change they make to the list persists
                // across later reads.
                return this.requiredReferences;
            }
        }

        /// <summary>
        /// Always returns an empty string; only BodyTemplate carries generated configuration text.
        /// </summary>
        public string DefinitionTemplate
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the body template.
        /// </summary>
        /// <value>The body template.</value>
        public string BodyTemplate
        {
            get { return this.bodyTemplate; }
            // Set only inside Generate, from the WCF service configuration template chosen for the
            // project's language.
            private set { this.bodyTemplate = value; }
        }

        /// <summary>
        /// A list of configuration editors that the provider defines
        /// </summary>
        public List<ConfigEditorTypeBase> ConfigType
        {
            get { return this.configTypes; }
            // The private setter keeps the editor list reference fixed after construction, though
            // callers can still change the contents of the returned list.
            private set { this.configTypes = value; }
        }

        #endregion Public Properties

        #region Private Properties

        #region Template Accessors

        private string CS_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", @"DataManager.t4"));
            }
        }

        private string CS_DM_DataManager
        {
            get
            {
                // Example: this resolves to TemplateFolderPath\C#\DM\DataManager.t4, which is used
                // when Generate receives a domain model name.
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}\{3}", TemplateFolderPath, "C#", "DM", @"DataManager.t4"));
            }
        }

        private string VB_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", @"DataManager.t4"));
            }
        }

        private string VB_DM_DataManager
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}\{3}", TemplateFolderPath, "VB", "DM", @"DataManager.t4"));
            }
        }

        private string CS_CyclicDataContractSerializer
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", @"CyclicDataContractSerializer.t4"));
            }
        }

        private string VB_CyclicDataContractSerializer
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", @"CyclicDataContractSerializer.t4"));
            }
        }

        private string CS_CyclicReferencesAwareAttribute
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", @"CyclicReferencesAwareAttribute.t4"));
            }
        }

        private string VB_CyclicReferencesAwareAttribute
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", @"CyclicReferencesAwareAttribute.t4"));
            }
        }

        private string CS_CyclicReferencesAwareContract
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", @"CyclicReferencesAwareContract.t4"));
            }
        }

        private string VB_CyclicReferencesAwareContract
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", @"CyclicReferencesAwareContract.t4"));
            }
        }

        private string CS_IService
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", "IService.t4"));
            }
        }

        private string VB_IService
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", "IService.t4"));
            }
        }

        private string CS_Service
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", "Service.t4"));
            }
        }

        private string VB_Service
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", "Service.t4"));
            }
        }

        private string CS_Service_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", "Service.svc.t4"));
            }
        }

        private string VB_Service_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", "Service.svc.t4"));
            }
        }

        /// <summary>
        /// The WSVB folder is used only for the .svc and configuration templates when Type is
        /// WebSite_VB. All other files for that project type come from the VB folder.
        /// </summary>
        private string WSVB_Service_svc
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "WSVB", "Service.svc.t4"));
            }
        }

        private string CS_WCFServiceConfiguraiton
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "C#", "WCFServiceConfiguraiton.t4"));
            }
        }

        private string VB_WCFServiceConfiguraiton
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "VB", "WCFServiceConfiguraiton.t4"));
            }
        }

        private string WSVB_WCFServiceConfiguraiton
        {
            get
            {
                return IOHelper.ReadContentFromFile(string.Format(@"{0}\{1}\{2}", TemplateFolderPath, "WSVB", "WCFServiceConfiguraiton.t4"));
            }
        }

        #endregion Template Accessors

        #endregion Private Properties

        #region Generator

        /// <summary>
        /// Generates the template files with the parameters
        /// </summary>
        /// <param name="parameter">parameters for WES web method</param>
        public override IProviderResultProject Generate(WCFEndPointProviderParameter parameter, List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName)
        {
            // Starts a fresh result project for this provider; each generated file is added to its
            // ProjectFiles under the output file name.
            var retVal = GetNewResultProject(this, null);
            retVal.ProjectName = ProviderName;

            // Without a domain model name, the data manager is built around the discovered object
            // scope name. With one, it uses the DM template plus the DAL namespace and model name.
            // Null and empty both take the first branch.
            if (string.IsNullOrEmpty(domainModelName))
            {
                // This language choice repeats throughout: CS and WebSite_CS pick the C# template,
                // and every other Type, VB and WebSite_VB included, falls to the VB template.
                retVal.ProjectFiles.Add(string.Concat("DataManager", ClassSuffix), retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                                        new DataManagerParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_DataManager : VB_DataManager,
                                        parameter.NameSpace,
                                        Dicoverer.ObjectScope.ObjectScopeName))));
            }
            else
            {
                retVal.ProjectFiles.Add(string.Concat("DataManager", ClassSuffix), retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                                        new DataManagerDMParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_DM_DataManager : VB_DM_DataManager,
                                        parameter.NameSpace,
                                        parameter.DalNameSpace,
                                        domainModelName))));
            }

            // The interface file is named from parameter.Name; for example, Name "Orders" gives
            // the key "IOrders" + ClassSuffix. Only selectedEntities, not the full entity list,
            // feed the interface and service templates.
            retVal.ProjectFiles.Add(
                "I" + parameter.Name + ClassSuffix,
                retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                    new ServiceInterfaceParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_IService : VB_IService, parameter.NameSpace, parameter.Name, selectedEntities))));

            // WebSite_VB projects take the .svc markup from the WSVB folder, while the else branch
            // picks C# or VB as elsewhere.
            if (Type == VsObjectKind.WebSite_VB)
            {
                retVal.ProjectFiles.Add(
                    parameter.Name + ".svc",
                    retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                        new ServiceDefinitionParameters(WSVB_Service_svc, parameter.NameSpace, parameter.Name))));
            }
            else
            {
                retVal.ProjectFiles.Add(
                    parameter.Name + ".svc",
                    retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                        new ServiceDefinitionParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_Service_svc : VB_Service_svc, parameter.NameSpace, parameter.Name))));
            }

            // The code-behind is keyed as Name + ".svc" + ClassSuffix, for example "Orders.svc"
            // plus the suffix, which pairs it with the .svc file added above.
            retVal.ProjectFiles.Add(
                parameter.Name + ".svc" + ClassSuffix,
                retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                    new ConcreteServiceParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_Service : VB_Service, parameter.NameSpace, parameter.Name, selectedEntities))));

            // The three cyclic-reference support files get fixed names and only the namespace,
            // since CyclicReferencesParameters sets no class name.
            retVal.ProjectFiles.Add(
                "CyclicDataContractSerializer" + ClassSuffix,
                retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                new CyclicReferencesParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_CyclicDataContractSerializer : VB_CyclicDataContractSerializer, parameter.NameSpace))));

            retVal.ProjectFiles.Add(
                "CyclicReferencesAwareAttribute" + ClassSuffix,
                retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                new CyclicReferencesParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_CyclicReferencesAwareAttribute : VB_CyclicReferencesAwareAttribute, parameter.NameSpace))));

            retVal.ProjectFiles.Add(
                "CyclicReferencesAwareContract" + ClassSuffix,
                retVal.CreateResultFile(TemplateGenerator.GenerateTemplate(
                new CyclicReferencesParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_CyclicReferencesAwareContract : VB_CyclicReferencesAwareContract, parameter.NameSpace))));


            // The configuration text is not added to ProjectFiles. It is stored in BodyTemplate,
            // overwriting any value from an earlier call, so it reflects only the latest Generate.
            if (Type == VsObjectKind.WebSite_VB)
            {
                this.BodyTemplate = TemplateGenerator.GenerateTemplate(
                new ServiceConfigurationParameters(WSVB_WCFServiceConfiguraiton, parameter.NameSpace, parameter.Name));
            }
            else
            {
                this.BodyTemplate = TemplateGenerator.GenerateTemplate(
                        new ServiceConfigurationParameters(((Type == VsObjectKind.CS) || (Type == VsObjectKind.WebSite_CS)) ? CS_WCFServiceConfiguraiton : VB_WCFServiceConfiguraiton, parameter.NameSpace, parameter.Name));
            }

            // The returned project holds seven files: DataManager, the interface, the .svc file,
            // its code-behind and the three cyclic-reference files.
            return retVal;
        }

        #endregion Generator
    }
}
