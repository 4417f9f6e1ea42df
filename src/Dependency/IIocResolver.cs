using System;

namespace Galbenia.Dependency
{
    /// <summary>
    ///     IOC解析
    /// </summary>
    public interface IIocResolver : IIocIsRegister
    {
        /// <summary>
        ///     解析对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T Resolve<T>(string key);

        /// <summary>
        ///     解析对象，并指定构造参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TArguments"></typeparam>
        /// <param name="argumentsAsAnonymousType"></param>
        /// <returns></returns>
        T Resolve<T>(string key, object argumentsAsAnonymousType);

        /// <summary>
        ///     解析对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T Resolve<T>();

        /// <summary>
        ///     解析对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        T Resolve<T>(Type type);

        /// <summary>
        ///     解析对象，并指定构造参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TArguments"></typeparam>
        /// <param name="argumentsAsAnonymousType"></param>
        /// <returns></returns>
        T Resolve<T>(object argumentsAsAnonymousType);

        /// <summary>
        ///     解析对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        object Resolve(Type type);

        /// <summary>
        ///     解析对象，并指定构造参数
        /// </summary>
        /// <typeparam name="TArguments"></typeparam>
        /// <param name="type"></param>
        /// <param name="argumentsAsAnonymousType"></param>
        /// <returns></returns>
        object Resolve(Type type, object argumentsAsAnonymousType);

        /// <summary>
        ///     解析所有
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T[] ResolveAll<T>();

        /// <summary>
        ///     解析所有，并指定构造参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TArguments"></typeparam>
        /// <param name="argumentsAsAnonymousType"></param>
        /// <returns></returns>
        T[] ResolveAll<T>(object argumentsAsAnonymousType);

        /// <summary>
        ///     解析所有类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        object[] ResolveAll(Type type);

        /// <summary>
        ///     解析所有类型，并指定构造参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TArguments"></typeparam>
        /// <param name="type"></param>
        /// <param name="argumentsAsAnonymousType"></param>
        /// <returns></returns>
        object[] ResolveAll(Type type, object argumentsAsAnonymousType);

        /// <summary>
        ///     释放对象(https://docs.microsoft.com/en-us/aspnet/core/fundamentals/dependency-injection)
        /// </summary>
        /// <param name="obj">要释放的对象</param>
        void Release(object obj);
    }
}
