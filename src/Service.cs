/*
 * Pairs a service type with its implementation as runtime Type values. App.Register reads each
 * pair to register it in the container.
 */
using System;

namespace Galbenia
{
    public class Service<TService, TImpl> : IService where TService : class where TImpl : TService
    {
        public Type IServiceType { get; private set; }

        public Type ImplServiceType { get; private set; }

        public Service()
        {
            IServiceType = typeof(TService);
            ImplServiceType = typeof(TImpl);
        }
    }

    public static class ServiceEx
    {
        /// <summary>
        /// 建立关系
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2">T1 的实现类</typeparam>
        /// <returns></returns>
        public static Service<T1, T2> For<T1, T2>() where T1 : class where T2 : T1
        {
            // The T2 : T1 constraint makes an incompatible pair a compile-time error.
            return new Service<T1, T2>();
        }
    }
}
