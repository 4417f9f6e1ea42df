namespace Galbenia.Dependency
{
    /// <summary>
    ///     依赖自动注册
    /// </summary>
    public interface IConventionalDependencyRegistrar
    {
        /// <summary>
        ///     按名称空间批量自动注入程序集
        /// </summary>
        /// <param name="context"></param>
        void RegisterAssembly(IConventionalRegistrationContext context);
    }
}
