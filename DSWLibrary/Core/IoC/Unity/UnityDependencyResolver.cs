using System;
using Unity;

namespace Telerik.OpenAccess.DSW.Core.IoC.Unity
{
    /// <summary>
    /// Registrations and resolution over a Unity container.
    /// </summary>
    public class UnityDependencyResolver : IDisposable
    {
        private IUnityContainer container = new UnityContainer();

        public UnityDependencyResolver RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            container.RegisterType<TFrom, TTo>();
            return this;
        }

        /// <summary>
        /// Registers the instance under the name and as the default of its type, so constructors
        /// that take a T receive it.
        /// </summary>
        public UnityDependencyResolver RegisterInstance<T>(string name, T instance)
        {
            container.RegisterInstance<T>(name, instance);
            container.RegisterInstance<T>(instance);
            return this;
        }

        public T Resolve<T>()
        {
            return container.Resolve<T>();
        }

        public void Dispose()
        {
            container.Dispose();
        }
    }
}
