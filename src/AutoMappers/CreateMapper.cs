/*
 * Builds AutoMapper mappers on demand: every call to Map or CreateMappings compiles a fresh
 * MapperConfiguration holding the shared defaults from apply plus the maps that call needs, and
 * nothing is cached between calls. The Map overloads first return null or default for a null
 * source without building anything. They then register a map for the source and destination types
 * and call CreateAutoAttributeMaps for both types. The caller's expression is invoked last, so it
 * can add maps before the mapper is built.
 */
using System;
using AutoMapper;
using Galbenia.AutoMappers.TypeConverters;
using Galbenia.Dependency;

namespace Galbenia.AutoMappers
{
    public class CreateMapper : ICreateMapper
    {
        /// <summary>
        /// Holds the defaults shared by every mapper this class builds: the MapFrom name mapper and
        /// converters between strings and DateTime, int, double and decimal.
        /// </summary>
        private void apply(IMapperConfigurationExpression configuration)
        {
            // AutoMapper 10 fails on .NET 7+ when it takes in Enumerable's non-public generic-math helpers.
            configuration.ShouldMapMethod = m => m.IsPublic && !m.IsSpecialName;
            // Registers MapFromNameMapperAttributesMember so a destination member marked with
            // MapFromAttribute can take its value from a source member with another name.
            configuration.AddMemberConfiguration()
                .AddName<MapFromNameMapperAttributesMember>();

            configuration.CreateMap<string, DateTime>()
                .ConvertUsing<StringToDateTimeTypeConverter>();

            configuration.CreateMap<DateTime, string>()
                .ConvertUsing<DateTimeToStringConverter>();

            configuration.CreateMap<string, int>()
                .ConvertUsing<StringToIntConverter>();

            configuration.CreateMap<string, double>()
                .ConvertUsing<StringToDoubleConverter>();

            configuration.CreateMap<string, decimal>()
                .ConvertUsing<StringToDecimalConverter>();
        }

        /// <summary>
        /// apply runs before the caller's expression, so any maps the caller registers are added
        /// after the defaults.
        /// </summary>
        public IMapper CreateMappings(MapperconfigExpression expression = null)
        {
            return new MapperConfiguration(configuration =>
            {
                apply(configuration);
                expression?.Invoke(configuration);
            }).CreateMapper();
        }


        public object Map(object source, Type sourceType, Type destinationType, MapperconfigExpression expression = null)
        {
            if (source == null)
            {
                return null;
            }

            // The map is keyed on the runtime type of source, while CreateAutoAttributeMaps and
            // the final Map call use the declared sourceType.
            return CreateMappings(newexpr =>
            {
                newexpr.CreateMap(source.GetType(), destinationType);
                newexpr.CreateAutoAttributeMaps(sourceType);
                newexpr.CreateAutoAttributeMaps(destinationType);
                expression?.Invoke(newexpr);
            }).Map(source, sourceType, destinationType);
        }

        public TDestination Map<TDestination>(object source, MapperconfigExpression expression = null)
        {
            if (source == null)
            {
                return default(TDestination);
            }

            return CreateMappings(newexpr =>
            {
                newexpr.CreateMap(source.GetType(), typeof(TDestination));

                newexpr.CreateAutoAttributeMaps(source.GetType());

                newexpr.CreateAutoAttributeMaps(typeof(TDestination));
                expression?.Invoke(newexpr);
            }).Map<TDestination>(source);
        }

        public TDestination Map<TSource, TDestination>(TSource source, MapperconfigExpression expression = null)
        {
            if (source == null)
            {
                return default(TDestination);
            }

            return CreateMappings(newexpr =>
        {
            newexpr.CreateMap<TSource, TDestination>();
            newexpr.CreateAutoAttributeMaps(typeof(TSource));

            newexpr.CreateAutoAttributeMaps(typeof(TDestination));
            expression?.Invoke(newexpr);
        }).Map<TSource, TDestination>(source);
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination,
            MapperconfigExpression expression = null)
        {
            if (source == null)
            {
                return default(TDestination);
            }

            return CreateMappings(newexpr =>
            {
                newexpr.CreateMap<TSource, TDestination>();
                newexpr.CreateAutoAttributeMaps(typeof(TSource));
                newexpr.CreateAutoAttributeMaps(typeof(TDestination));
                expression?.Invoke(newexpr);
            }).Map<TSource, TDestination>(source, destination);
        }

        /// <summary>
        /// A one-argument call with one type argument binds here, because C# prefers this overload
        /// over the one whose expression parameter would be left at its default. It builds the same
        /// maps but has no caller hook.
        /// </summary>
        public TDestination Map<TDestination>(object source)
        {
            if (source == null)
            {
                return default(TDestination);
            }

            return CreateMappings(newexpr =>
            {
                newexpr.CreateMap(source.GetType(), typeof(TDestination));
                newexpr.CreateAutoAttributeMaps(source.GetType());
                newexpr.CreateAutoAttributeMaps(typeof(TDestination));
            }).Map<TDestination>(source);
        }

        public TDestination Map<TSource, TDestination>(TSource source, MapperValidation memberValidation, MapperconfigExpression expression = null)
        {
            if (source == null)
            {
                return default(TDestination);
            }

            // Unlike the other overloads, this one skips CreateAutoAttributeMaps and validates
            // members as memberValidation says, e.g. MapperValidation.Destination becomes
            // MemberList.Destination.
            var mapper = CreateMappings(newexpr =>
            {
                newexpr.CreateMap<TSource, TDestination>(memberValidation.ToMemberList());
                expression?.Invoke(newexpr);
            });

            // Maps through the object overload, so AutoMapper looks up the map by the runtime type
            // of source.
            return mapper.Map<TDestination>(source);
        }
    }
}
