/*
 * Holds the output generated for one project: its kind, the entities it depends on, an optional
 * name, and two file maps keyed by file name. The maps start empty and are exposed only through
 * getters, so callers fill them directly. CreateResultFile wraps content in a ProviderResultFile.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;

namespace Telerik.OpenAccess.DSW.Providers.Results.ResultProjects
{
    /// <summary>
    /// The files a provider generated for a project of one kind.
    /// </summary>
    public class ProviderResultProject : IProviderResultProject
    {
        private string projectName;
        private VsObjectKind type;
        private List<IEntity> entitiesDependencies;
        /// <summary>
        /// Dictionary keys compare case-sensitively by default, so names differing only in case are
        /// separate files. Add with an existing name throws, while the indexer replaces the entry.
        /// </summary>
        private Dictionary<string, IProviderResultFile> projectFiles = new Dictionary<string, IProviderResultFile>();
        private Dictionary<string, IProviderResultFile> dalDataServiceKeysFiles = new Dictionary<string, IProviderResultFile>();

        public ProviderResultProject(VsObjectKind type, List<IEntity> entitiesDependencies)
        {
            this.type = type;
            // The caller's list is kept by reference, so later changes to it show here. Null is
            // stored as given.
            this.entitiesDependencies = entitiesDependencies;
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public VsObjectKind Type
        {
            get { return type; }
        }

        public List<IEntity> EntitiesDependencies
        {
            get { return entitiesDependencies; }
        }

        public Dictionary<string, IProviderResultFile> ProjectFiles
        {
            get { return projectFiles; }
        }

        public Dictionary<string, IProviderResultFile> DalDataServiceKeysFiles
        {
            get { return dalDataServiceKeysFiles; }
        }

        /// <summary>
        /// The new file is not put in either map; the caller decides whether it goes into
        /// ProjectFiles or DalDataServiceKeysFiles, and under which name.
        /// </summary>
        public IProviderResultFile CreateResultFile(string content)
        {
            return new ProviderResultFile(content);
        }
    }
}
