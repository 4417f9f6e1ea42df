/*
 * Static facade over the shared IocManager.Instance container. The Register methods add
 * service-to-implementation mappings, with Singleton as the default lifestyle, and the Resolve and
 * Get methods read them back. Most lookups first call IsRegistered and fall back to default(T) or
 * a NullDependencyObjectWrapper instead of asking the container for an unknown service.
 * Resolve<T>() and GetService<T>() skip that check and call the container directly. A type must be
 * registered before a guarded lookup can return anything but its fallback.
 */
using Galbenia.Dependency;

namespace Galbenia
{
    public static class App
    {
        public static void RegisterNotExists<TIService, TImplService>(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
            where TIService : class where TImplService : class, TIService
        {
            // Only the service type is checked, so an existing mapping is kept. Calling this twice
            // with different implementations leaves the first one in place.
            if (IocManager.Instance.IsRegistered<TIService>())
            {
                return;
            }
            IocManager.Instance.Register<TIService, TImplService>(lifeStyle);
        }

        public static void Register(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton, params IService[] service)
        {
            // Each IService supplies its type pair, such as a Service<TService, TImpl> built by
            // ServiceEx.For, and every pair gets the same lifeStyle. An empty array registers
            // nothing.
            foreach (IService t in service)
            {
                IocManager.Instance.Register(t.IServiceType, t.ImplServiceType, lifeStyle);
            }
        }

        public static void Register<TIService, TImplService>(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
            where TIService : class where TImplService : class, TIService
        {
            IocManager.Instance.Register<TIService, TImplService>(lifeStyle);
        }

        /// <summary>
        ///获取泛型T对象实例（如果未注入，会抛异常）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static T GetService<T>()
        {
            return Resolve<T>();
        }

        public static T GetServiceDefault<T>()
        {
            return ResolveDefault<T>();
        }

        public static T Resolve<T>()
        {
            // Unguarded: unlike ResolveDefault, an unregistered T goes straight to the container.
            return IocManager.Instance.Resolve<T>();
        }

        public static T ResolveDefault<T>()
        {
            if (IocManager.Instance.IsRegistered<T>())
            {
                return IocManager.Instance.Resolve<T>();
            }
            // Gives null for a reference type and the zero value for a value type, so callers must
            // check the result before using it.
            return default(T);
        }

        /// <summary>
        /// 获取泛型T对象实例（如果未注入，会抛异常）
        /// </summary>
        /// <typeparam name="T">指定使用的泛型</typeparam>
        /// <param name="key">根据名称获取对应的实例</param>
        /// <param name="argumentsAsAnonymousType">方法参数</param>
        /// <returns></returns>
        public static T Resolve<T>(string key, object argumentsAsAnonymousType = null)
        {
            if (IocManager.Instance.IsRegistered<T>(key))
            {
                // A null argument object selects the plain keyed overload instead of passing null
                // as constructor arguments.
                if (argumentsAsAnonymousType == null)
                {
                    return IocManager.Instance.Resolve<T>(key);
                }
                return IocManager.Instance.Resolve<T>(key, argumentsAsAnonymousType);
            }
            return default(T);

        }

        /// <summary>
        /// 根据参数实例化 类具体的类
        /// </summary>
        /// <typeparam name="T">需要实例化的类的基类或接口</typeparam>
        /// <param name="argumentsAsAnonymousType">对应的参数,new { name='张三',pwd='pass'} </param>
        /// <returns></returns>
        public static T Resolve<T>(object argumentsAsAnonymousType)
        {
            if (IocManager.Instance.IsRegistered<T>())
            {
                return IocManager.Instance.Resolve<T>(argumentsAsAnonymousType);
            }
            return default(T);
        }

        public static IDisposableDependencyObjectWrapper<TType> ResolveAsDisposable<TType>()
        {
            if (IocManager.Instance.IsRegistered(typeof(TType)))
            {
                return IocManager.Instance.ResolveAsDisposable<TType>();
            }
            // The fallback wrapper lets callers use the same using-block pattern whether or not
            // TType is registered.
            return new NullDependencyObjectWrapper<TType>(IocManager.Instance);
        }

        public static IDisposableDependencyObjectWrapper<TType> ResolveAsDisposable<TType>(string name)
        {
            if (IocManager.Instance.IsRegistered<TType>(name))
            {
                return IocManager.Instance.ResolveAsDisposable<TType>(name);
            }

            return new NullDependencyObjectWrapper<TType>(IocManager.Instance);
        }
    }
}
