/*
 * Holds a list of callbacks, each applied to an AutoMapper configuration expression.
 */
using System;
using System.Collections.Generic;
using AutoMapper;

namespace Galbenia.AutoMappers
{
    public interface IAutoMapperConfiguration
    {
        List<Action<IMapperConfigurationExpression>> Configurators { get; }
    }
}
