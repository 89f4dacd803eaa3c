using System;

namespace Telerik.OpenAccess.DSW.Core
{
    /// <summary>
    /// A domain model type of the DAL and the DAL project's config file.
    /// </summary>
    public class DomainModel
    {
        private Type modelType;
        private string configFilePath;

        public DomainModel(Type modelType, string configFilePath)
        {
            this.modelType = modelType;
            this.configFilePath = configFilePath;
        }

        public Type ModelType
        {
            get { return modelType; }
            set { modelType = value; }
        }

        public string ConfigFilePath
        {
            get { return configFilePath; }
            set { configFilePath = value; }
        }
    }
}
