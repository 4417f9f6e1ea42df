using AutoMapper;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// A callback that adds maps to a configuration before the mapper is built.
    /// </summary>
    public delegate void MapperconfigExpression(IMapperConfigurationExpression expression);

    /// <summary>
    /// Every Map overload returns the default value for a null source.
    /// </summary>
    public interface ICreateMapper
    {
        IMapper CreateMappings(MapperconfigExpression expression = null);

        object Map(object source, System.Type sourceType, System.Type destinationType, MapperconfigExpression expression = null);

        /// <summary>
        /// 映射到目标对象
        /// </summary>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        TDestination Map<TDestination>(object source);

        /// <summary>
        /// 映射到目标对象
        /// </summary>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        TDestination Map<TDestination>(object source, MapperconfigExpression expression = null);

        /// <summary>
        /// 映射到目标对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        TDestination Map<TSource, TDestination>(TSource source, MapperconfigExpression expression = null);

        /// <summary>
        /// 映射到目标对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        TDestination Map<TSource, TDestination>(TSource source, MapperValidation memberValidation, MapperconfigExpression expression = null);

        /// <summary>
        /// 映射到目标对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination, MapperconfigExpression expression = null);
    }
}
