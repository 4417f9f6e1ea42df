/*
 * Subclass of AutoMapper's MapToAttribute limited to properties and fields; the matching name goes
 * unchanged to the base.
 */
using System;
using AutoMapper.Configuration.Conventions;

namespace Galbenia.AutoMappers
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MapToAttribute : AutoMapper.Configuration.Conventions.MapToAttribute
    {
        public MapToAttribute(string matchingName) : base(matchingName)
        {
        }
    }
}
