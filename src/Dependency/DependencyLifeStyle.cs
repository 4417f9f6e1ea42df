namespace Galbenia.Dependency
{
    /// <summary>
    ///     依赖生命周期
    /// </summary>
    public enum DependencyLifeStyle
    {
        /// <summary>
        ///     Singleton.
        /// </summary>
        Singleton,

        /// <summary>
        ///     Transient
        /// </summary>
        Transient,

        /// <summary>
        ///     The PerThread
        /// </summary>
        PerThread
    }
}
