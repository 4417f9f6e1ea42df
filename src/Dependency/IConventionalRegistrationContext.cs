using System.Reflection;

namespace Galbenia.Dependency
{
    /// <summary>
    ///     依赖注入注册上下文
    /// </summary>
    public interface IConventionalRegistrationContext
    {
        /// <summary>
        ///     程序集
        /// </summary>
        Assembly Assembly { get; }

        /// <summary>
        ///     依赖注入接口管理类
        /// </summary>
        IIocManager IocManager { get; }

        /// <summary>
        ///     依赖注入配置
        /// </summary>
        ConventionalRegistrationConfig Config { get; }
    }
}
