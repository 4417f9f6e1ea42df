/*
 * Extension methods that let any object call MapTo, forwarding to a single ICreateMapper taken
 * from the global IocManager the first time the class is used. Each overload handles a null source
 * itself before forwarding, so the mapper never receives null.
 */
using Galbenia.Dependency;

namespace Galbenia.AutoMappers
{
    public static class CreateMapperExtensions
    {
        /// <summary>
        /// Runs once, on first use of the class, so ICreateMapper must be registered by then. If
        /// Resolve throws, the exception surfaces as a TypeInitializationException and later MapTo
        /// calls fail too.
        /// </summary>
        static CreateMapperExtensions()
        {
            mapperInstance = IocManager.Instance.Resolve<ICreateMapper>();
        }

        private static ICreateMapper mapperInstance;

        /// <summary>
        /// 扩展类实现,Mapper将源对象,映射到目标对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static TDestination MapTo<TSource, TDestination>(this TSource source, TDestination destination, MapperconfigExpression expression = null)
        {
            // A null source returns the passed destination unchanged rather than default.
            if (source == null)
                return destination;

            return mapperInstance.Map<TSource, TDestination>(source, destination, expression);
        }


        /// <summary>
        /// 扩展类实现,Mapper将源对象,映射到创建的目标对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static TDestination MapTo<TSource, TDestination>(this TSource source, MapperconfigExpression expression = null)
        {
            if (source == null)
                return default(TDestination);


            return mapperInstance.Map<TSource, TDestination>(source, expression);
        }

        /// <summary>
        /// 扩展类实现,Mapper将源对象,映射到目标对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static TDestination MapTo<TSource, TDestination>(this TSource source)
        {
            if (source == null)
                return default(TDestination);

            // With no expression argument this binds to the ICreateMapper overload whose
            // expression parameter defaults to null.
            return mapperInstance.Map<TSource, TDestination>(source);
        }



        /// <summary>
        /// member list验证
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <param name="memberList"></param>
        /// <returns></returns>
        public static TDestination MapTo<TSource, TDestination>(this TSource source, MapperValidation memberList, MapperconfigExpression expression = null)
            where TDestination : class
        {
            // The class constraint lets null stand for the missing result.
            if (source == null)
                return null;

            return mapperInstance.Map<TSource, TDestination>(source, memberList, expression);
        }
    }
}
