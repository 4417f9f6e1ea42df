using System;
using System.Reflection;
using Castle.Windsor;

namespace Galbenia.Dependency
{
    /// <summary>
    ///     DI接口
    /// </summary>
    public interface IIocManager : IIocRegistrar, IIocIsRegister, IIocResolver, IDisposable
    {
        /// <summary>
        ///     获取当前Castle Windsor IOC容器
        /// </summary>
        IWindsorContainer IocContainer { get; }
    }

    /// <summary>
    ///     注册实现
    /// </summary>
    public interface IIocRegistrar : IIocIsRegister
    {
        /// <summary>
        ///     添加一个自动注入的注册器
        /// </summary>
        /// <param name="registrar"></param>
        void AddConventionalRegistrar(IConventionalDependencyRegistrar registrar);

        /// <summary>
        ///     按名称空间批量自动注入程序集
        ///     放在 AssemblyClass类相同名称的目录下的程序中
        /// </summary>
        /// <param name="assembly"></param>
        void RegisterAssemblyByConvention(Assembly assembly);

        /// <summary>
        ///     按名称空间批量自动注入程序集
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="config"></param>
        void RegisterAssemblyByConvention(Assembly assembly, ConventionalRegistrationConfig config);


        #region 普通注册

        /// <summary>
        ///     注册类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lifeStyle">生命周期 默认单例</param>
        void Register<T>(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton) where T : class;

        /// <summary>
        ///     注册类型
        /// </summary>
        /// <param name="type"></param>
        /// <param name="lifeStyle"></param>
        void Register(Type type, DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton);

        /// <summary>
        ///     注册类型
        /// </summary>
        /// <param name="key"></param>
        /// <param name="lifeStyle">生命周期 默认单例</param>
        void Register<TType, TImpl>(string key, DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
            where TType : class where TImpl : class, TType;

        /// <summary>
        ///     注册类型
        /// </summary>
        /// <param name="key"></param>
        /// <param name="lifeStyle">生命周期 默认单例</param>
        void Register<TType, TImpl>(DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton)
            where TType : class where TImpl : class, TType;

        /// <summary>
        ///     注册类型
        /// </summary>
        /// <param name="type"></param>
        /// <param name="impl"></param>
        /// <param name="lifeStyle">生命周期 默认单例</param>
        void Register(Type type, Type impl, DependencyLifeStyle lifeStyle = DependencyLifeStyle.Singleton);

        #endregion
    }

    /// <summary>
    ///     是否注册
    /// </summary>
    public interface IIocIsRegister
    {
        /// <summary>
        ///     是否注册
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        bool IsRegistered(Type type);

        /// <summary>
        ///     是否注册
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        bool IsRegistered(string key);

        /// <summary>
        ///     是否注册
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        bool IsRegistered<T>();

        /// <summary>
        ///     是否注册
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        bool IsRegistered<T>(string key);
    }
}
