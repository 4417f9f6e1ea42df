using System;
using System.Collections.Generic;
using AutoMapper;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// The configurators that a caller hands LoadAssemblyMapper.Initialize.
    /// </summary>
    public class GalbeniaAutoMapperConfiguration : IAutoMapperConfiguration
    {
        public List<Action<IMapperConfigurationExpression>> Configurators { get; } =
            new List<Action<IMapperConfigurationExpression>>();
    }
}
