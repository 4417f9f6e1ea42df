/*
 * IGalbeniaObjectMapper implementation whose methods never return a result, so a missing real
 * mapper shows up at the first mapping call instead of as a null reference later. A shared
 * instance is exposed through Instance, and all methods raise the same message.
 */
using System;
using System.Linq;
using AutoMapper;
using Galbenia.Exceptions;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// Placeholder mapper for when no real IGalbeniaObjectMapper is registered; every member throws
    /// a GalbeniaException.
    /// </summary>
    public sealed class NullObjectMapper : IGalbeniaObjectMapper
    {
        
        /// <summary>
        /// The constructor is public, so instances beyond Instance can still be created; the class
        /// holds no state, so they all behave alike.
        /// </summary>
        public NullObjectMapper()
        {
            
        }
        /// <summary>
        ///     Gets the singleton <see cref="NullObjectMapper">NullObjectMapper</see> instance.
        /// </summary>
        public static NullObjectMapper Instance { get; }= new NullObjectMapper();


        /// <inheritdoc />
        public object Map(object source, Type sourceType, Type destinationType)
        {
            throw new GalbeniaException("ObjectMapping.IGalbeniaObjectMapper should be implemented in order to map objects.");
        }

        public object Map(object source, object destination, Type sourceType, Type destinationType)
        {
            throw new GalbeniaException("ObjectMapping.IGalbeniaObjectMapper should be implemented in order to map objects.");
        }


        /// <inheritdoc />
        public TDestination Map<TDestination>(object source)
        {
            throw new GalbeniaException("ObjectMapping.IGalbeniaObjectMapper should be implemented in order to map objects.");
        }

        /// <inheritdoc />
        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            throw new GalbeniaException("ObjectMapping.IGalbeniaObjectMapper should be implemented in order to map objects.");
        }

        /// <summary>
        /// New is not part of IGalbeniaObjectMapper, so it can only be called through the
        /// NullObjectMapper type itself.
        /// </summary>
        public TDestination New<TDestination>(object source, Action<IMapperConfigurationExpression> expression)
        {
            throw new GalbeniaException("ObjectMapping.IGalbeniaObjectMapper should be implemented in order to map objects.");
        }

        /// <inheritdoc />
        public IQueryable<TDestination> ProjectTo<TDestination>(IQueryable source)
        {
            // Throws as soon as it is called, before any query is built or enumerated.
            throw new GalbeniaException("ObjectMapping.IGalbeniaObjectMapper should be implemented in order to map objects.");
        }
    }
}
