using System;
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Providers;
using Telerik.OpenAccess.DSW.Providers.ADS;
using Telerik.OpenAccess.DSW.Providers.APS;
using Telerik.OpenAccess.DSW.Providers.RCS;
using Telerik.OpenAccess.DSW.Providers.WES;

namespace Telerik.OpenAccess.DSW.Core.ServicesRegisteration
{
    /// <summary>
    /// The data services the wizard offers, by the caption it shows for each.
    /// </summary>
    public static class RegisteredPrimaryServices
    {
        private static IAddin addin;
        private static Dictionary<string, Func<IDAL, VsObjectKind, IAddin, IProvider>> services = new Dictionary<string, Func<IDAL, VsObjectKind, IAddin, IProvider>>();

        /// <summary>
        /// The captions of the registered services, in registration order.
        /// </summary>
        public static List<string> Services
        {
            get { return new List<string>(services.Keys); }
        }

        /// <summary>
        /// Registers the services for the given add-in.
        /// </summary>
        public static void Configure(IAddin currentAddin)
        {
            addin = currentAddin;
            services.Clear();
            services.Add("ADO.NET Data Services", (dal, kind, a) => new AstoriaProvider(dal, kind, a));
            services.Add("ATOM Pub Services", (dal, kind, a) => new ATOMPubProvider(dal, kind, a));
            services.Add("REST Collection Services", (dal, kind, a) => new CollectionServicesProvider(dal, kind, a));
            services.Add("WCF End Point Services", (dal, kind, a) => new WCFEndPointProvider(dal, kind, a));
        }

        /// <summary>
        /// Creates the provider registered under the caption, generating for a project of the given kind.
        /// </summary>
        public static IProvider CreateProvider(string caption, IDAL dal, VsObjectKind projectKind)
        {
            return services[caption](dal, projectKind, addin);
        }
    }
}
