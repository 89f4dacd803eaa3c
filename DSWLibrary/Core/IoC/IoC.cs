/*
 * Static front over one shared UnityDependencyResolver. InitializeWith must run before
 * RegisterType, RegisterInstance or Resolve, which all forward to it and return the resolver so
 * registrations can be chained.
 */
using Telerik.OpenAccess.DSW.Core.IoC.Unity;

namespace Telerik.OpenAccess.DSW.Core.IoC
{
    /// <summary>
    /// The container the wizard resolves its forms from.
    /// </summary>
    public static class IoC
    {
        /// <summary>
        /// Null until InitializeWith and again after Reset; a call made then throws a
        /// NullReferenceException.
        /// </summary>
        private static UnityDependencyResolver resolver;

        public static void InitializeWith(UnityDependencyResolver dependencyResolver)
        {
            resolver = dependencyResolver;
        }

        public static UnityDependencyResolver RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            return resolver.RegisterType<TFrom, TTo>();
        }

        public static UnityDependencyResolver RegisterInstance<T>(string name, T instance)
        {
            return resolver.RegisterInstance<T>(name, instance);
        }

        public static T Resolve<T>()
        {
            return resolver.Resolve<T>();
        }

        /// <summary>
        /// Drops the container and everything registered in it.
        /// </summary>
        public static void Reset()
        {
            if (resolver != null)
            {
                // After Reset the registrations are gone, and InitializeWith must be called again
                // before any other call.
                resolver.Dispose();
            }
            resolver = null;
        }
    }
}
