// Stands in for Zenject's DiContainer: a small working container that builds objects through their constructors.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Zenject
{
    public class DiContainer : IServiceProvider
    {
        private readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public T Instantiate<T>()
        {
            return ActivatorUtilities.CreateInstance<T>(this);
        }

        public InterfacesBinder BindInterfacesTo<T>()
        {
            return new InterfacesBinder(this, typeof(T));
        }

        public T Resolve<T>()
        {
            return (T)GetService(typeof(T));
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(DiContainer))
            {
                return this;
            }
            // A type with no binding gives null in this stub, unlike Zenject, whose Resolve throws
            // when it cannot resolve a type.
            return bindings.TryGetValue(serviceType, out var create) ? create() : null;
        }

        internal void Bind(Type serviceType, Func<object> create)
        {
            bindings[serviceType] = create;
        }
    }

    // Binds every interface of a type to one instance of it, built on first use.
    public class InterfacesBinder
    {
        private readonly DiContainer container;
        private readonly Type type;

        public InterfacesBinder(DiContainer container, Type type)
        {
            this.container = container;
            this.type = type;
        }

        public void AsSingle()
        {
            var instance = new Lazy<object>(() => ActivatorUtilities.CreateInstance(container, type));
            foreach (var serviceType in type.GetInterfaces())
            {
                container.Bind(serviceType, () => instance.Value);
            }
        }
    }
}
