/*
 * Fluent AutoMapper map configuration whose member, path, source member and transform methods
 * return this same interface, so configuration calls can be chained. ForAllMembers returns void
 * and so ends a chain.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// Passing the interface itself as the last type argument of IMappingExpressionBase makes the
    /// inherited fluent methods return IGalbeniaMappingExpression as well.
    /// </summary>
    public interface IGalbeniaMappingExpression<TSource, TDestination> : IMappingExpressionBase<TSource, TDestination, IGalbeniaMappingExpression<TSource, TDestination>>
    {
        /// <summary>
        /// Configures a nested destination path such as d =&gt; d.Address.City, letting AutoMapper
        /// set a member below the top level of the destination.
        /// </summary>
        IGalbeniaMappingExpression<TSource, TDestination> ForPath<TMember>(Expression<Func<TDestination, TMember>> destinationMember, Action<IPathConfigurationExpression<TSource, TDestination, TMember>> memberOptions);
       /// <summary>
       /// 配置目标成员
       /// </summary>
       /// <typeparam name="TMember"></typeparam>
       /// <param name="destinationMember"></param>
       /// <param name="memberOptions"></param>
       /// <returns></returns>
        IGalbeniaMappingExpression<TSource, TDestination> ForMember<TMember>(Expression<Func<TDestination, TMember>> destinationMember, Action<IMemberConfigurationExpression<TSource, TDestination, TMember>> memberOptions);


      /// <summary>
      /// 配置目标成员名称
      /// </summary>
      /// <param name="name"></param>
      /// <param name="memberOptions"></param>
      /// <returns></returns>
        IGalbeniaMappingExpression<TSource, TDestination> ForMember(string name, Action<IMemberConfigurationExpression<TSource, TDestination, object>> memberOptions);

        /// <summary>
        /// 配置所有目标成员
        /// </summary>
        /// <param name="memberOptions"></param>
        void ForAllMembers(Action<IMemberConfigurationExpression<TSource, TDestination, object>> memberOptions);

        /// <summary>
        /// 配置源成员
        /// </summary>
        /// <param name="sourceMember"></param>
        /// <param name="memberOptions"></param>
        /// <returns></returns>
        IGalbeniaMappingExpression<TSource, TDestination> ForSourceMember(
            Expression<Func<TSource, object>> sourceMember, Action<ISourceMemberConfigurationExpression> memberOptions);


        /// <summary>
        /// 添加转换
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="transformer"></param>
        /// <returns></returns>
        IGalbeniaMappingExpression<TSource, TDestination> AddTransform<TValue>(Expression<Func<TValue, TValue>> transformer);
    }
}
