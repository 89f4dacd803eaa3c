using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telerik.OpenAccess.DSW.Common
{
    /// <summary>
    /// Assembly detector tries to load the assembly and extracts the required information about the reference it has.
    /// </summary>
    public class AssemblyDetector
    {
        string assemblyPath = string.Empty;
        Assembly detectedAssembly = null;
        AssemblyName detectedAssemblyName = null;

        /// <summary>
        /// Constructs new instance of the assembly detector
        /// </summary>
        /// <param name="assemblyPathToLoad">Assembly to load</param>
        /// <param name="assemblyNameToDetect">Look for reference with the given name</param>
        public AssemblyDetector(string assemblyPathToLoad, string assemblyNameToDetect)
        {
            // Registered before loading, so dependencies of the loaded assembly resolve from its
            // folder; the handler is never removed and is added again on each construction.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AssemblyPath = assemblyPathToLoad;
            // Null when no reference has that name; the detection below then reports false.
            DetectedAssemblyName = Assembly.LoadFile(assemblyPathToLoad).GetReferencedAssemblies().FirstOrDefault(ass => ass.Name.Equals(assemblyNameToDetect));
            // A referenced version that cannot be found leaves DetectedAssembly null, so the
            // instance is still made and DetectVersionCompatibility reports false.
            DetectVersionCompatibility();
        }

        /// <summary>
        /// Gets or Sets the assembly path
        /// </summary>
        public string AssemblyPath
        {
            get { return assemblyPath; }
            set { assemblyPath = value; }
        }
        /// <summary>
        /// Gets or Sets the detected assembly
        /// </summary>
        public Assembly DetectedAssembly
        {
            get { return detectedAssembly; }
            set { detectedAssembly = value; }
        }
        /// <summary>
        /// Gets or Sets the detected assembly name
        /// </summary>
        public AssemblyName DetectedAssemblyName
        {
            get { return detectedAssemblyName; }
            set { detectedAssemblyName = value; }
        }
       
        /// <summary>
        /// Detects the version of the referenced assembly
        /// </summary>
        /// <returns>Returns true if the assembly have been loaded successfuly, otherwise returns false</returns>
        public bool DetectVersionCompatibility()
        {
            try
            {
                // Reloads by the full name, version included; any load error is reported as false.
                DetectedAssembly = Assembly.Load(DetectedAssemblyName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Assumes AssemblyPath holds a backslash; without one LastIndexOf returns -1 and
            // Substring throws.
            string path = AssemblyPath.Substring(0, AssemblyPath.LastIndexOf('\\'));
            string shortname = args.Name.Split(',')[0];
            foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
            {
                // The trailing comma stops "Lib" from matching "LibExtra"; any already-loaded
                // version is accepted.
                if (ass.FullName.StartsWith(shortname + ","))
                {
                    return ass;
                }
            }
            // A name with no file in the folder is left to the other handlers and the default
            // failure.
            string file = path + "\\" + shortname + ".dll";
            return File.Exists(file) ? Assembly.LoadFile(file) : null;
        }
    }
}
