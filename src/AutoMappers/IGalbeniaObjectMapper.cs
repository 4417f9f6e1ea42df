/*
 * Object mapper contract: maps to a new or given destination by generic or runtime types, and
 * projects IQueryable sources to a destination type.
 */
using System;
using System.Linq;

namespace Galbenia.AutoMappers
{
    public interface IGalbeniaObjectMapper
    {
        TDestination Map<TDestination>(object source);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination); 

        IQueryable<TDestination> ProjectTo<TDestination>(IQueryable source);

        object Map(object source, object destination, Type sourceType, Type destinationType);
        object Map(object source, Type sourceType, Type destinationType); 
    }
}
