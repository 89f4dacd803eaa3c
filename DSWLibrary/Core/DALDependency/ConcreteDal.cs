using System;
using System.Collections.Generic;
using System.IO;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.OpenAccessEntity;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Core.DALDependency
{
    /// <summary>
    /// The DAL as a built assembly of the customer's project.
    /// </summary>
    public class ConcreteDal : IDAL
    {
        private string tempPath;
        private List<IEntity> entities = new List<IEntity>();

        public string TempPath
        {
            get { return tempPath; }
            set { tempPath = value; }
        }

        public List<IEntity> Entities
        {
            get { return entities; }
            set { entities = value; }
        }

        public void CreateTempDal(string dalAssemblyPath)
        {
            string tempFolder = PublicKeys.AppStore + @"Temp\";
            Directory.CreateDirectory(tempFolder);
            // The assemblies beside the DAL come along, so its references resolve from the copy.
            foreach (string assembly in Directory.GetFiles(Path.GetDirectoryName(dalAssemblyPath), "*.dll"))
            {
                File.Copy(assembly, tempFolder + Path.GetFileName(assembly), true);
            }
            TempPath = tempFolder + Path.GetFileName(dalAssemblyPath);
        }

        public List<IEntity> GetDependencies(List<IEntity> selectedEntities)
        {
            List<IEntity> dependencies = new List<IEntity>();
            foreach (IEntity entity in selectedEntities)
            {
                foreach (Property property in entity.Properties)
                {
                    // A reference names the entity type, a collection names it as its type argument.
                    Type type = property.ReturnType.IsGenericType ? property.ReturnType.GetGenericArguments()[0] : property.ReturnType;
                    IEntity dependency = entities.Find(e => e.FullClassName == type.FullName);
                    if (dependency != null)
                    {
                        dependencies.Add(dependency);
                    }
                }
            }
            return dependencies;
        }
    }
}
