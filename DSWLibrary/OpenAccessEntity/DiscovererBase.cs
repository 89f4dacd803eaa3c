/*
 * Shared base for discoverers that inspect a compiled data-access DLL through reflection. The DLL
 * is loaded lazily from a copy under the application store's Temp folder, while the original path
 * is used to locate the ORM runtime and its companion assemblies. Runtime and companion assemblies
 * are resolved on first access and cached in fields. ObjectScope scans the loaded types for a
 * class implementing the runtime's object-scope provider interface. Subclasses supply GetEntites,
 * and Dispose only drops the cached source assembly so that the next access reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.ExceptionHandling;
using System.Xml.Serialization;


namespace Telerik.OpenAccess.DSW.OpenAccessEntity
{
    using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
    using System.Windows.Forms;

    public abstract class DiscovererBase : IDiscoverer, IDisposable
    {
        private Assembly sourceAssembly;
        private string sourceDllFilePath;
        private SObjectScope objectScope;
        private Assembly telerikOpenAccessAssembly;
        private Assembly telerikOpenAccessQueryAssembly;
        private Assembly telerikOpenAccessExtensions3_5;
        private Assembly telerikOpenAccessExtensions4_0;
        private string originalFilePath;


        #region ctor

        public DiscovererBase(string dllFileName)
        {
            this.OriginalFilePath = dllFileName;
            // Only the file name is kept, so SourceAssembly expects a copy with the same name
            // under AppStore\Temp before its first access; for example C:\dal\Model.dll is read
            // from <AppStore>\Temp\Model.dll.
            this.sourceDllFilePath = PublicKeys.AppStore + @"\Temp\" + Path.GetFileName(dllFileName);
        }

        #endregion

        #region discover entities

        /// <summary>
        /// Discovers all entities.
        /// </summary>
        public abstract List<IEntity> GetEntites();

        #endregion

        #region Helper Methods

        /// <summary>
        /// Retrieves the ObjectScope of the source assembly. Only the first type that matches will be used.
        /// </summary>
        public SObjectScope ObjectScope
        {
            get
            {
                // LoadType returns null after showing an error message; with no types or no ORM
                // runtime there is no provider to find, so the scope stays empty.
                Type[] types = this.LoadType(this.SourceAssembly);

                if (types == null || TelerikOpenAccessAssembly == null)
                {
                    return objectScope;
                }

                string objectScopeValue = string.Empty;

                // The first type that implements the provider interface wins and the loop stops;
                // because objectScope is a field, a name found once stays set on later calls even
                // if no type matches then.
                for (int i = 0; i < types.Count(); i++)
                {
                    Type t = types[i];
                    Type objectScopeProviderType = TelerikOpenAccessAssembly.GetType("Telerik.OpenAccess.Util.IObjectScopeProvider");
                    // Interfaces are compared by FullName rather than Type identity, so an
                    // interface from a separately loaded copy of the runtime still matches.
                    Type providerInterface = t.GetInterfaces().Where(x => x.FullName == objectScopeProviderType.FullName).FirstOrDefault();
                    if (providerInterface != null)
                    {
                        objectScope.ObjectScopeName = t.FullName;
                        break;
                    }
                }

                return objectScope;
            }
        }

        #endregion

        #region Helper Properties

        #region Telerik.OpenAccess assembly

        public Assembly TelerikOpenAccessAssembly
        {
            get
            {
                // A null result is not cached, so a failed load is retried on every access.
                if (telerikOpenAccessAssembly == null)
                {
                    telerikOpenAccessAssembly = this.LoadTelerikOpenAccessAssembly();
                }
                return telerikOpenAccessAssembly;
            }
        }

        #endregion

        #region Telerik.OpenAccess.Query assembly

        /// <summary>
        /// Telerik.OpenAccess.Query assembly
        /// </summary>
        public Assembly TelerikOpenAccessQueryAssembly
        {
            get
            {
                if (telerikOpenAccessQueryAssembly == null)
                {
                    telerikOpenAccessQueryAssembly = this.LoadOARelatedAssembly("Telerik.OpenAccess.Query.dll");
                }
                return telerikOpenAccessQueryAssembly;
            }
        }

        #endregion

        #region Telerik.OpenAccess.35.Extensions assembly

        /// <summary>
        /// Telerik.OpenAccess.35.Extensions assembly
        /// </summary>
        public Assembly TelerikOpenAccessExtensions3_5
        {
            get
            {
                if (telerikOpenAccessExtensions3_5 == null)
                {
                    telerikOpenAccessExtensions3_5 = this.LoadOARelatedAssembly("Telerik.OpenAccess.35.Extensions.dll");
                }
                return telerikOpenAccessExtensions3_5;
            }
        }

        #endregion

        #region Telerik.OpenAccess.40.Extensions assembly

        /// <summary>
        /// Telerik.OpenAccess.40.Extensions assembly
        /// </summary>
        public Assembly TelerikOpenAccessExtensions4_0
        {
            get
            {
                if (telerikOpenAccessExtensions4_0 == null)
                {
                    telerikOpenAccessExtensions4_0 = this.LoadOARelatedAssembly("Telerik.OpenAccess.40.Extensions.dll");
                }
                return telerikOpenAccessExtensions4_0;
            }
        }

        #endregion

        #endregion

        #region Protected members

        /// <summary>
        /// Path of the dll file
        /// </summary>
        protected string OriginalFilePath
        {
            get { return originalFilePath; }
            set { originalFilePath = value; }
        }

        /// <summary>
        /// Yields the assembly loaded from the temporary copy of the DLL file.
        /// </summary>
        protected Assembly SourceAssembly
        {
            get
            {
                try
                {
                    // The loaded assembly is cached; after Dispose the field is null again and the
                    // next access loads the file anew.
                    if (sourceAssembly == null)
                    {
                        sourceAssembly = Assembly.LoadFile(sourceDllFilePath);

                        if (sourceAssembly == null)
                        {
                            throw new CustomExceptions.NullAssemblyReferenceException();
                        }
                    }
                    return sourceAssembly;
                }
                catch
                {
                    // Every failure, such as a missing temp copy or an invalid image, is rethrown
                    // as NullAssemblyReferenceException, so callers see one exception type and
                    // lose the original cause.
                    throw new CustomExceptions.NullAssemblyReferenceException();
                }
            }
        }

        #endregion

        /// <summary>
        /// Clearing the field does not unload the assembly, since assemblies loaded with
        /// Assembly.LoadFile stay in the application domain; it only forces a fresh load on next
        /// use.
        /// </summary>
        public void Dispose()
        {
            sourceAssembly = null;
        }

        /// <summary>
        /// Loads the type.
        /// </summary>
        protected virtual Type[] LoadType(Assembly targetassembly)
        {
            try
            {
                // The compatibility check always runs against the source assembly's location,
                // whichever assembly is passed in for GetTypes.
                AssemblyDetector detector = new AssemblyDetector(this.SourceAssembly.Location, "Telerik.OpenAccess");

                if (!detector.DetectVersionCompatibility())
                {
                    throw new CustomExceptions.NullAssemblyReferenceException();
                }

                return targetassembly.GetTypes();
            }
            catch
            {
                // Any exception ends here, including an incompatible runtime or types that fail to
                // load; the Manager is built with the error text and caption, and null is returned
                // instead of rethrowing.
                new Manager("Selected file doesn't contain any valid Telerik OpenAccess entites", "Invalid DAL file!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return null;
            }
        }

        /// <summary>
        /// Loads the telerik open access assembly.
        /// </summary>
        private Assembly LoadTelerikOpenAccessAssembly()
        {
            // Detection here uses the temp copy's location, unlike LoadOARelatedAssembly, which
            // uses the original path.
            string targetDllPath = this.SourceAssembly.Location;

            AssemblyDetector oaVersionDetector = new AssemblyDetector(targetDllPath, "Telerik.OpenAccess");

            if (oaVersionDetector.DetectVersionCompatibility())
            {
                // The runtime is loaded from wherever the detector found it; an incompatible
                // version gives null, which ObjectScope treats as having no provider to find.
                return Assembly.LoadFile(oaVersionDetector.DetectedAssembly.Location);
            }
                return null;
        }

        private Assembly LoadOARelatedAssembly(string assemblyName)
        {
            string customerDalAssemblyPath = this.OriginalFilePath;

            AssemblyDetector oaVersionDetector = new AssemblyDetector(this.OriginalFilePath, "Telerik.OpenAccess");

            // The first candidate is the folder of the ORM runtime the DAL references.
            string assemblyPath = string.Format(@"{0}\{1}", Path.GetDirectoryName(oaVersionDetector.DetectedAssembly.Location), assemblyName);

            // The detected runtime's full version string is the yardstick that copies found in
            // other folders must match exactly.
            string bestPathForAssembly = this.GetAssemblyHelper(customerDalAssemblyPath, assemblyPath, oaVersionDetector.DetectedAssemblyName.Version.ToString(), assemblyName);

            if (!string.IsNullOrEmpty(bestPathForAssembly))
            {
                return Assembly.LoadFile(bestPathForAssembly);
            }

            return null;
        }

        private string GetAssemblyHelper(string customerDalAssemblyPath, string assemblyPath, string openAccessVersion, string assemblyName)
        {

            string dalFolderAssemblyPath = string.Format(@"{0}\{1}", Path.GetDirectoryName(customerDalAssemblyPath), assemblyName);
        
            string oaInstallationDir=string.Format(@"{0}\Telerik\OpenAccess ORM\bin\{1}", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), assemblyName);
  
            // Search order: the runtime's own folder is accepted without a version check. Then the
            // DAL's folder and finally the Program Files install bin folder are tried, each
            // accepted only if its assembly version string equals openAccessVersion.
            if (File.Exists(assemblyPath))
            {
                return assemblyPath;
            }
            else if (File.Exists(dalFolderAssemblyPath))
            {
                AssemblyName assemblyVersion = AssemblyName.GetAssemblyName(dalFolderAssemblyPath);
            
                // The comparison is on the four-part version string, so copies differing only in
                // build or revision are rejected.
                if(assemblyVersion.Version.ToString()==openAccessVersion)
                {
                  return  dalFolderAssemblyPath;
                }
            }
            // This is a separate if, so a DAL-folder copy with the wrong version falls through to
            // the install folder instead of ending the search; with no match anywhere the result
            // is null and callers load nothing.
            if (File.Exists(oaInstallationDir))
            {
                 AssemblyName assemblyVersion = AssemblyName.GetAssemblyName(oaInstallationDir);

                 if (assemblyVersion.Version.ToString() == openAccessVersion)
                 {
                     return oaInstallationDir;
                 }
            }
            return null;
        }

        /// <summary>
        /// Loads the open access extensions.
        /// </summary>
        private Assembly LoadTelerikOpenAccessExtensions()
        {
            string customerDalAssemblyPath = this.OriginalFilePath;

            AssemblyDetector oaVersionDetector = new AssemblyDetector(this.OriginalFilePath, "Telerik.OpenAccess");

            // Same search as LoadOARelatedAssembly, with the assembly name fixed to the 3.5
            // extensions.
            string assemblyPath = string.Format(@"{0}\Telerik.OpenAccess.35.Extensions.dll", Path.GetDirectoryName(oaVersionDetector.DetectedAssembly.Location));

            string bestPathForAssembly = this.GetAssemblyHelper(customerDalAssemblyPath, assemblyPath, oaVersionDetector.DetectedAssemblyName.Version.ToString(), "Telerik.OpenAccess.35.Extensions.dll");

            if (!string.IsNullOrEmpty(bestPathForAssembly))
            {
                return Assembly.LoadFile(bestPathForAssembly);
            }

            return null;
        }
    }
}
