/*
 * Builds one entity description for each generic-typed public property of a domain type. The
 * entity's type is the property's first generic argument. The metadata model comes from calling
 * GetModel on the value held in a non-public static field of the domain type. MetaDataHelper then
 * reads the primary-key column names from that model, matching the property name against table
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.ExceptionHandling;
using System.Windows.Forms;
using System.Collections;


namespace Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer.DomainModel
{
    public class DomainModelDiscoverer : DiscovererBase
    {
        private Type _domainObject;

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainModelDiscoverer"/> class.
        /// </summary>
        /// <param name="dllFileName">Name of the DLL file.</param>
        /// <param name="domainObject">The domainobject.</param>
        public DomainModelDiscoverer(string dllFileName, Type domainObject)
            : base(dllFileName)
        {
            _domainObject = domainObject;
        }

        #endregion

        #region discover entites

        public override List<IEntity> GetEntites()
        {
            List<IEntity> entityList = new List<IEntity>();

            // Any generic property type qualifies, so a non-collection generic property is also
            // treated as an entity set; non-generic properties are skipped.
            IEnumerable<PropertyInfo> propsinfo = _domainObject.GetProperties().Where(p => p.PropertyType.IsGenericType);

            foreach (PropertyInfo p in propsinfo)
            {
                Type entityType = p.PropertyType.GetGenericArguments()[0];
                
                object metaDataModelObject = GetMetaDataModel(_domainObject);
                
                // The property name, not the entity type name, is matched against tables, so a
                // property named Orders finds a table named Order.
                entityList.Add(new DomainModelEntity(entityType, metaDataModelObject, MetaDataHelper.ExtractIdentity(metaDataModelObject, p.Name)));
            }

            return entityList;
        }

        #endregion

        /// <summary>
        /// Gets meta data model object of assembly
        /// </summary>
        private object GetMetaDataModel(Type domainModel)
        {
            object metaDataModel = null;

            FieldInfo metaModelFieldInfo = domainModel.GetFields(BindingFlags.NonPublic | BindingFlags.Static)[1];

            if (metaModelFieldInfo != null)
            {

                object metaModelFieldInfoValue = metaModelFieldInfo.GetValue(domainModel);

                if (metaModelFieldInfoValue != null)
                {
                    metaDataModel = metaModelFieldInfoValue.GetType().GetMethod("GetModel").Invoke(metaModelFieldInfoValue, null);
                }
            }

            return metaDataModel;
        }
    }
}
