/*
 * Reads a metadata model late-bound, by property names only. It reads the model's Tables list,
 * each table's Name and Columns, and each column's Name, IsPrimaryKey and IsNullable. The small
 * getters return null when a property is missing, and callers then skip that step. Tables are tied
 * to an entity by a loose name comparison in CheckEqualityOfTableName, which ExtractIdentity and
 * IsRequiredProperty both reuse. GetProperties then flags entity properties whose names appear in
 * the identity list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.DSW.ExceptionHandling;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;


namespace Telerik.OpenAccess.DSW.OpenAccessEntity
{
   internal static class MetaDataHelper
    {
        internal static List<string> ExtractIdentity(object metaModel, string entityName)
        {
            // The list stays empty when the model has no Tables property, no table matches, or no
            // column is flagged as primary key.
            List<string> identityList = new List<string>();

            object tables = MetaDataHelper.GetDataBaseTables(metaModel);

            if (tables != null)
            {
                // The Tables value is cast to IList so it can be enumerated without knowing its
                // element type.
                IList tablesArray = tables as IList;

                // Every matching table is scanned, so if two tables match the same name, their key
                // columns are all appended, possibly with duplicates.
                foreach (Object table in tablesArray)
                {
                    PropertyInfo propInfo = table.GetType().GetProperty("Name");
                    if (propInfo != null)
                    {
                        object tableValue = propInfo.GetValue(table, null);


                        if (CheckEqualityOfTableName(entityName, tableValue))
                        {
                            object columns = GetColumns(table);

                            IList columnsArray = columns as IList;

                            foreach (Object column in columnsArray)
                            {
                                object isPrimaryKeyValue = MetaDataHelper.GetIsPrimary(column);

                                if (isPrimaryKeyValue != null)
                                {
                                    // Convert.ToBoolean accepts a bool or a convertible value such
                                    // as the string "True"; a column with no IsPrimaryKey property
                                    // is skipped.
                                    if (Convert.ToBoolean(isPrimaryKeyValue))
                                    {
                                        PropertyInfo namePropInfo = column.GetType().GetProperty("Name");

                                        if (namePropInfo != null)
                                        {
                                            object nameValue = namePropInfo.GetValue(column, null);

                                            if (nameValue != null)
                                            {
                                                identityList.Add(Convert.ToString(nameValue));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                       }
                    }
                }

            return identityList;
        }

        /// <summary>
        /// Returns null when the model has no Tables property; ExtractIdentity then returns an
        /// empty list and IsRequiredProperty returns false.
        /// </summary>
        internal static object GetDataBaseTables(object metaModel)
        {
            object tables = null;

            PropertyInfo tablePropinfo = metaModel.GetType().GetProperty("Tables");

            if (tablePropinfo != null)
            {
                tables = tablePropinfo.GetValue(metaModel, null);
            }

            return tables;
        }

        internal static bool CheckEqualityOfTableName(string entityName, object tableNameValue)
        {
                // Both sides are lowercased, and spaces are removed from the table name only, so a
                // table named "Order Line" becomes "orderline".
                entityName = entityName.ToLower();
                tableNameValue = tableNameValue.ToString().ToLower();

            string tableNameValueString = tableNameValue.ToString().Replace(" ", string.Empty);

            //check if tableNameValue of mdd file equal to entityName from list extracted from dal dll assembly 
            if (tableNameValue != null && tableNameValueString.Equals(entityName) || (string.Format("{0}s",tableNameValueString)).Equals(entityName) || string.Format("{0}ies",tableNameValueString.Remove(tableNameValueString.Length-1,1)).Equals(entityName))
            {
                // Reached when the entity name equals the table name or is its plural. Example:
                // entity "categories", table "category": "categorys" fails, but dropping the last
                // letter gives "categor" + "ies" = "categories", which matches.
                return true;
            }
            else if (tableNameValue != null && tableNameValueString.Equals(entityName) || string.Format("{0}s", entityName).Equals(tableNameValueString) || string.Format("{0}ies", entityName.Remove(entityName.Length - 1, 1)).Equals(tableNameValueString))
            {
                // The reverse case treats the table name as the plural of the entity name, so
                // entity "order" matches table "orders".
                return true;
            }
            return false;
        }

        internal static object GetColumns(object table)
        {
            object columns = null;

            PropertyInfo columnPropinfo = table.GetType().GetProperty("Columns");

            if (columnPropinfo != null)
            {
                columns = columnPropinfo.GetValue(table, null);
            }

            return columns;
        }

        internal static object GetIsPrimary(object column)
        {
            object isPrimaryKey = null;

            PropertyInfo isPrimaryKeyPropinfo = column.GetType().GetProperty("IsPrimaryKey");

            if (isPrimaryKeyPropinfo != null)
            {
                isPrimaryKey = isPrimaryKeyPropinfo.GetValue(column, null);
            }

            return isPrimaryKey;
        }

        /// <summary>
        /// Returns the raw value, not a bool, so callers can tell a missing IsNullable property
        /// (null) from a false one.
        /// </summary>
        internal static object IsNullable(object column)
        {
            object isNullable = null;

            PropertyInfo isNullablePropinfo = column.GetType().GetProperty("IsNullable");

            if (isNullablePropinfo != null)
            {
                isNullable = isNullablePropinfo.GetValue(column, null);
            }

            return isNullable;
        }

        /// <summary>
        /// Method to return required property based on the meta modal 
        /// </summary>
        internal static bool IsRequiredProperty(string propertyName, object metaModelObject, string entityName)
        
        {
            // Same table walk as ExtractIdentity, but it looks for the column whose name equals
            // propertyName exactly, case included.
            object tables = MetaDataHelper.GetDataBaseTables(metaModelObject);

            if (tables != null)
            {
                IList tablesArray = tables as IList;

                foreach (Object table in tablesArray)
                {
                    PropertyInfo propInfo = table.GetType().GetProperty("Name");
                    if (propInfo != null)
                    {
                        object tableValue = propInfo.GetValue(table, null);

                        if (MetaDataHelper.CheckEqualityOfTableName(entityName, tableValue))
                        {
                            object columns = MetaDataHelper.GetColumns(table);

                            IList columnsArray = columns as IList;

                            foreach (Object column in columnsArray)
                            {
                                PropertyInfo namePropInfo = column.GetType().GetProperty("Name");

                                if (namePropInfo != null)
                                {
                                    object nameValue = namePropInfo.GetValue(column, null);

                                    if (nameValue != null)
                                    {
                                        if (nameValue.ToString().Equals(propertyName))
                                        {
                                            object isNullable = IsNullable(column);

                                            if (isNullable != null)
                                            {
                                                // A column is required when IsNullable is false; the
                                                // first matching column with an IsNullable value
                                                // decides.
                                                return !Convert.ToBoolean(isNullable);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // False also covers no matching table, no matching column, or a column without
            // IsNullable, so unknown properties are treated as optional.
            return false;
        }


        /// <summary>
        /// Method to generate list of properties corresponding to entity
        /// </summary>
        internal static List<Property> GetProperties(Type entityType, List<string> identities, object metaModelObject)
        {
            List<Property> properties = new List<Property>();

            bool isIdentityBool;

            foreach (PropertyInfo property in entityType.GetProperties())
            {
                // Identity names are compared case-sensitively against property names, so a key
                // column named "id" does not flag a property named "Id".
                isIdentityBool = identities.Exists( p => p.Equals(property.Name));

                // The metadata model and entity type are handed to each Property along with the
                // identity flag.
                properties.Add(new Property(property.Name, false, false, property.PropertyType, metaModelObject, entityType, isIdentityBool));
            }
            return properties;
        }

    }
}
