using Galbenia.AutoMappers;
using Galbenia.Dependency;

namespace Galbenia;

/// <summary>
/// 映射器
/// </summary>
public static class Mapper
{
    /// <summary>
    /// 映射类型
    /// </summary>
    /// <param name="source">对象</param>
    /// <typeparam name="TDestination">映射到的类型</typeparam>
    /// <returns>映射后的对象</returns>
    public static TDestination Map<TDestination>(object source)
    {
        // The mapper is resolved from the container on every call, so registrations changed after
        // startup are picked up; nothing is cached here.
        return IocManager.Instance.Resolve<ICreateMapper>().Map<TDestination>(source);
    }

    /// <summary>
    /// 映射类型
    /// </summary>
    /// <param name="source">对象</param>
    /// <param name="sourceType">源类型</param>
    /// <param name="destinationType">目标类型</param>
    /// <returns>object</returns>
    public static object? Map(object source, Type sourceType, Type destinationType)
    {
        // Returns null only if the underlying mapper does; source and destination types are passed
        // through unchecked.
        return IocManager.Instance.Resolve<ICreateMapper>().Map(source, sourceType, destinationType);
    }

    /// <summary>
    /// 映射类型
    /// </summary>
    /// <param name="source">对象</param>
    /// <param name="destination">目标类型</param>
    /// <returns>TDestination</returns>
    public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
    {
        // Maps into the given destination instance and returns the mapper's result.
        return IocManager.Instance.Resolve<ICreateMapper>().Map<TSource, TDestination>(source, destination);
    }
}
