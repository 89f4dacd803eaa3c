/*
 * Supplies fixed key strings through read-only properties, plus the path of a local working folder
 * for the wizard that is created on demand.
 */
using System;
using System.IO;

namespace Telerik.OpenAccess.DSW.Common
{
    public static class PublicKeys
    {
        public static string ClassNameLegend
        {
            get { return "ClassName"; }
        }

        public static string DomainModelNameLegend
        {
            get { return "DomainModelName"; }
        }

        public static string ServiceNameLegend
        {
            get { return "ServiceName"; }
        }

        public static string URILegend
        {
            get { return "URI"; }
        }

        public static string DalNamespaceLegend
        {
            get { return "DalNameSpace"; }
        }

        public static string EntityListNameLegend
        {
            get { return "EntityListName"; }
        }

        public static string NameSpaceLegend
        {
            get { return "NameSpace"; }
        }

        public static string ObjectScopeLegend
        {
            get { return "ObjectScopeProvider"; }
        }

        public static string EntitiesLegend
        {
            get { return "Entities"; }
        }

        /// <summary>
        /// Gets the App Store for the OpenAccess DSW - the local place to store temporary information during data services code generation process
        /// </summary>
        public static string AppStore
        {
            get
            {
                // The path sits under the user's Personal (Documents) folder and ends in a
                // backslash, so callers can append a file name directly.
                string tempPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Telerik\OpenAccess\Data Services Wizard\";
                // Every read checks for the folder and creates it when missing, so callers always
                // get an existing path; CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(tempPath))
                { 
                    Directory.CreateDirectory(tempPath); 
                }
                return tempPath;
            }
        }
    }
}
