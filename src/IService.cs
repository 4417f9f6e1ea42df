using System;

namespace Galbenia
{
    /// <summary>
    ///     服务组件接口;约定任何组件都为 PerThread 模式
    /// </summary>
    public interface IService
    {
        /// <summary>
        ///     用于注册模式对象的接口类型;
        ///     <remarks>
        ///         实际组件注册时会用到此接口，
        ///         支持WCF服务的自动化注册, 如果为空不支持注册                
        ///     </remarks>
        /// </summary>
        Type IServiceType { get; }

        /// <summary>
        ///     实现此接口的实际服务类型（内部使用）
        ///     非自动装配使用
        /// </summary>
        Type ImplServiceType { get; }
    }
}
