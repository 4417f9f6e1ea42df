using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// Base of the attributes that declare maps between the annotated class and TargetTypes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class AutoMapAttributeBase : Attribute
    {
        public Type[] TargetTypes { get; private set; }

        /// <summary>
        /// Whether the types of the annotated type's members get their attribute maps too.
        /// </summary>
        public bool ScanProperty { get; set; }

        protected AutoMapAttributeBase(params Type[] targetTypes)
        {
            TargetTypes = targetTypes;
        }

        public abstract void CreateMap(IMapperConfigurationExpression configuration, Type type);

        /// <summary>
        /// The types of the public properties and fields of type, one level deep: an array gives
        /// its element type and a generic type its arguments. type itself is left out, so a member
        /// of its own type does not recurse without end.
        /// </summary>
        protected IEnumerable<Type> findTypes(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.PropertyType)
                .Concat(type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.FieldType))
                .SelectMany(t => t.IsArray ? new[] { t.GetElementType() } : t.IsGenericType ? t.GetGenericArguments() : new[] { t })
                .Where(t => t != type)
                .Distinct();
        }
    }
}
