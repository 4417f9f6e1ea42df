/*
 * Fronts one Windsor container. Every Register overload builds a component registration and passes
 * it through ApplyLifestyle, so components are singletons unless Transient or PerThread is asked
 * for. Resolve, ResolveAll and Release forward to the container, and anonymous-type arguments
 * become Windsor Arguments by property name. Conventional registrars sit in a list and run in the
 * order they were added, each time RegisterAssemblyByConvention is called. A registrar added after
 * a scan does not see that assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Galbenia.Dependency
{
    /// <summary>
    ///     依赖注入管理类: one Castle Windsor container. Creating it registers the manager itself
    ///     and installs GalbeniaCoreInstaller, so the mapping services resolve with nothing else
    ///     registered.
    /// </summary>
    public class IocManager : IIocManager
    {
        /// <summary>
        ///     The shared instance that App and the mappers use.
        /// </summary>
        public static IocManager Instance { get; } = new IocManager();

        /// <summary>
        /// Set once in the constructor and never replaced, so every registration and resolve on
        /// this manager goes to the same container.
        /// </summary>
        public IWindsorContainer IocContainer { get; }

        /// <summary>
        /// A registrar that adds another registrar during RegisterAssemblyByConvention makes the
        /// foreach throw, since the list changes while it is enumerated.
        /// </summary>
        private readonly List<IConventionalDependencyRegistrar> conventionalRegistrars =
            new List<IConventionalDependencyRegistrar>();

        public IocManager()
        {
            IocContainer = new WindsorContainer();
            // Registered as an instance under both IocManager and IIocManager, so components that
            // depend on either get this same manager rather than a new one.
            IocContainer.Register(Component.For<IocManager, IIocManager>().Instance(this));
            IocContainer.Install(new GalbeniaCoreInstaller());
        }

        public void AddConventionalRegistrar(IConventionalDependencyRegistrar registrar)
        {
            conventionalRegistrars.Add(registrar);
        }

        public void RegisterAssemblyByConvention(Assembly assembly)
        {
            // A fresh config per call, so settings stored during one scan do not carry into the
            // next.
            RegisterAssemblyByConvention(assembly, new ConventionalRegistrationConfig());
        }

        public void RegisterAssemblyByConvention(Assembly assembly, ConventionalRegistrationConfig config)
        {
            // One context for all registrars, so a setting one registrar stores in Config is
            // visible to the ones after it.
            var context = new ConventionalRegistrationContext(assembly, this, config);
            foreach (var registrar in conventionalRegistrars)
            {
                registrar.RegisterAssembly(context);
            }
        }

        /// <summary>
        /// Registers T as its own implementation. A second registration of the same type makes
        /// Windsor throw, since the component name defaults to the implementation type name.
        /// </summary>
        public void Register<T>(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton) where T : class
        {
            IocContainer.Register(ApplyLifestyle(Component.For<T>(), lifeStyle));
        }

        public void Register(Type type, DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
        {
            IocContainer.Register(ApplyLifestyle(Component.For(type), lifeStyle));
        }

        public void Register<TType, TImpl>(string key, DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
            where TType : class where TImpl : class, TType
        {
            // The key becomes the component name, which Resolve<T>(key), IsRegistered(key) and
            // ResolveAsDisposable<T>(name) look up.
            IocContainer.Register(ApplyLifestyle(Component.For<TType>().ImplementedBy<TImpl>().Named(key), lifeStyle));
        }

        public void Register<TType, TImpl>(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
            where TType : class where TImpl : class, TType
        {
            IocContainer.Register(ApplyLifestyle(Component.For<TType>().ImplementedBy<TImpl>(), lifeStyle));
        }

        public void Register(Type type, Type impl, DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
        {
            IocContainer.Register(ApplyLifestyle(Component.For(type).ImplementedBy(impl), lifeStyle));
        }

        public bool IsRegistered(Type type)
        {
            // Checks by service type, so a class registered only under its interface gives false
            // for the class itself.
            return IocContainer.Kernel.HasComponent(type);
        }

        public bool IsRegistered(string key)
        {
            return IocContainer.Kernel.HasComponent(key);
        }

        public bool IsRegistered<T>()
        {
            return IsRegistered(typeof(T));
        }

        /// <summary>
        ///     True when a component is named key and serves T.
        /// </summary>
        public bool IsRegistered<T>(string key)
        {
            // GetHandler gives null for an unknown name. Supports then checks the named component
            // can serve T: a component named clock that serves IClock gives false for
            // IsRegistered<string>("clock").
            var handler = IocContainer.Kernel.GetHandler(key);
            return handler != null && handler.Supports(typeof(T));
        }

        public T Resolve<T>(string key)
        {
            return IocContainer.Resolve<T>(key);
        }

        public T Resolve<T>(string key, object argumentsAsAnonymousType)
        {
            // Arguments.FromProperties reads the anonymous object's public properties as named
            // arguments, so new { langKey = "EN" } supplies a dependency named langKey.
            return IocContainer.Resolve<T>(key, Arguments.FromProperties(argumentsAsAnonymousType));
        }

        public T Resolve<T>()
        {
            return IocContainer.Resolve<T>();
        }

        public T Resolve<T>(Type type)
        {
            // The cast throws InvalidCastException when the component resolved for type is not a
            // T.
            return (T)IocContainer.Resolve(type);
        }

        public T Resolve<T>(object argumentsAsAnonymousType)
        {
            return IocContainer.Resolve<T>(Arguments.FromProperties(argumentsAsAnonymousType));
        }

        public object Resolve(Type type)
        {
            return IocContainer.Resolve(type);
        }

        public object Resolve(Type type, object argumentsAsAnonymousType)
        {
            return IocContainer.Resolve(type, Arguments.FromProperties(argumentsAsAnonymousType));
        }

        public T[] ResolveAll<T>()
        {
            return IocContainer.ResolveAll<T>();
        }

        public T[] ResolveAll<T>(object argumentsAsAnonymousType)
        {
            return IocContainer.ResolveAll<T>(Arguments.FromProperties(argumentsAsAnonymousType));
        }

        public object[] ResolveAll(Type type)
        {
            // Windsor returns a typed Array here; Cast and ToArray copy it into object[].
            return IocContainer.ResolveAll(type).Cast<object>().ToArray();
        }

        public object[] ResolveAll(Type type, object argumentsAsAnonymousType)
        {
            return IocContainer.ResolveAll(type, Arguments.FromProperties(argumentsAsAnonymousType)).Cast<object>().ToArray();
        }

        public void Release(object obj)
        {
            IocContainer.Release(obj);
        }

        /// <summary>
        ///     Resolves T; disposing the wrapper releases the object to the container.
        /// </summary>
        public IDisposableDependencyObjectWrapper<T> ResolveAsDisposable<T>()
        {
            // Resolve runs before the wrapper exists, so a failed resolve leaves nothing to
            // release.
            return new DisposableDependencyObjectWrapper<T>(this, Resolve<T>());
        }

        public IDisposableDependencyObjectWrapper<T> ResolveAsDisposable<T>(string name)
        {
            return new DisposableDependencyObjectWrapper<T>(this, Resolve<T>(name));
        }

        public void Dispose()
        {
            // Disposes only this manager's container; Instance is a separate manager with its own
            // container.
            IocContainer.Dispose();
        }

        private static ComponentRegistration<T> ApplyLifestyle<T>(ComponentRegistration<T> registration,
            DependencyLifeStyle lifeStyle) where T : class
        {
            // Any value other than Transient and PerThread, including Singleton and any undefined
            // value, gets the singleton lifestyle.
            switch (lifeStyle)
            {
                case DependencyLifeStyle.Transient:
                    return registration.LifestyleTransient();
                case DependencyLifeStyle.PerThread:
                    return registration.LifestylePerThread();
                default:
                    return registration.LifestyleSingleton();
            }
        }
    }
}
