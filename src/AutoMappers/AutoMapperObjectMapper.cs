/*
 * Adapts IGalbeniaObjectMapper to an AutoMapper IMapper given at construction, passing each call
 * straight through, so every map it can do comes from that mapper's configuration.
 */
using System;
using System.Linq;
using AutoMapper;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// IGalbeniaObjectMapper over the shared IMapper that ILoadAssemblyMapper.Initialize registers.
    /// </summary>
    public class AutoMapperObjectMapper : IGalbeniaObjectMapper
    {
        private readonly IMapper mapper;

        public AutoMapperObjectMapper(IMapper mapper)
        {
            this.mapper = mapper;
        }

        public TDestination Map<TDestination>(object source)
        {
            return mapper.Map<TDestination>(source);
        }

        /// <summary>
        /// Fills the given destination and returns it; ObjectMapperMapsThroughTheSharedMapper
        /// checks that the same instance comes back.
        /// </summary>
        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return mapper.Map(source, destination);
        }

        public IQueryable<TDestination> ProjectTo<TDestination>(IQueryable source)
        {
            // The projection is built by AutoMapper from the configured maps, so ProjectTo fails
            // for a pair that has no map.
            return mapper.ProjectTo<TDestination>(source);
        }

        public object Map(object source, object destination, Type sourceType, Type destinationType)
        {
            return mapper.Map(source, destination, sourceType, destinationType);
        }

        public object Map(object source, Type sourceType, Type destinationType)
        {
            return mapper.Map(source, sourceType, destinationType);
        }
    }
}
