using System.Collections.Generic;
using System.IO;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers.Parameters;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;

namespace Telerik.OpenAccess.DSW.Providers
{
    /// <summary>
    /// Base of the providers that generate a data service into a project of the given kind.
    /// </summary>
    public abstract class ProviderBase<T> : IProvider where T : IProviderParameter, IDalEditorParameter, new()
    {
        protected IAddin addin;
        private IDAL dal;
        private VsObjectKind type;
        private IDiscoverer dicoverer;
        private T parameter = new T();

        protected ProviderBase(IDAL dal, VsObjectKind vsObjectKind, IAddin addin)
        {
            this.dal = dal;
            this.type = vsObjectKind;
            this.addin = addin;
        }

        #region Props

        public IDAL Dal
        {
            get { return dal; }
        }

        /// <summary>
        /// The language kind of the project the service is generated for.
        /// </summary>
        public VsObjectKind Type
        {
            get { return type; }
        }

        public abstract string ProviderName { get; }

        public abstract List<string> RequiredReferences { get; }

        public IDiscoverer Dicoverer
        {
            get { return dicoverer; }
            set { dicoverer = value; }
        }

        public T Parameter
        {
            get { return parameter; }
        }

        IProviderParameter IProvider.Parameter
        {
            get { return parameter; }
        }

        /// <summary>
        /// The provider's folder in the Templates folder beside the add-in.
        /// </summary>
        public string TemplateFolderPath
        {
            get { return Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(IProvider).Assembly.Location), "Templates"), ProviderName); }
        }

        /// <summary>
        /// The extension of source files in the language of Type.
        /// </summary>
        public string ClassSuffix
        {
            get
            {
                switch (type)
                {
                    case VsObjectKind.CSharpProjectType:
                    case VsObjectKind.CSharpClassLibraryProjectType:
                    case VsObjectKind.CSharpWebApplicationProjectType:
                    case VsObjectKind.VSCSharpWebSiteProjectType:
                    case VsObjectKind.CSharpWinFxProjectType:
                        return ".cs";
                    default:
                        return ".vb";
                }
            }
        }

        #endregion

        #region Methods

        public abstract IProviderResultProject Generate(T parameters, List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName);

        public IProviderResultProject Generate(List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName)
        {
            return Generate(parameter, selectedEntities, entities, domainModelName);
        }

        /// <summary>
        /// A new, empty result project of the provider's kind.
        /// </summary>
        protected IProviderResultProject GetNewResultProject(ProviderBase<T> provider, List<IEntity> entitiesDependencies)
        {
            return new ProviderResultProject(provider.Type, entitiesDependencies);
        }

        #endregion
    }
}
