using System;
using System.Linq;
using System.Reflection;
using AutoMapper;

namespace Galbenia.AutoMappers
{
    public static class AutoMapperConfigurationExtensions
    {
        /// <summary>
        /// Applies every AutoMapAttributeBase on type and AutoMapper's own [AutoMap]. A class marked
        /// [IgnoreMap] gets no attribute maps.
        /// </summary>
        public static void CreateAutoAttributeMaps(this IMapperConfigurationExpression configuration, Type type)
        {
            if (type.IsDefined(typeof(IgnoreMapAttribute)))
            {
                return;
            }

            foreach (var autoMapAttribute in type.GetCustomAttributes<AutoMapAttributeBase>())
            {
                autoMapAttribute.CreateMap(configuration, type);
            }

            // [AutoMap(source)] maps its source type to the annotated type, as AutoMapper's AddMaps does.
            foreach (var autoMap in type.GetCustomAttributes<AutoMapAttribute>())
            {
                autoMap.ApplyConfiguration(configuration.CreateMap(autoMap.SourceType, type));
            }
        }

        /// <summary>
        /// Maps type to each target type with memberList: destination members marked [IgnoreMap]
        /// are ignored, and those marked [MapFrom] read the named source member (ignoring case).
        /// </summary>
        public static void CreateAutoAttributeMaps(this IMapperConfigurationExpression configuration, Type type,
            Type[] targetTypes, MemberList memberList)
        {
            foreach (var targetType in targetTypes)
            {
                var map = configuration.CreateMap(type, targetType, memberList);

                foreach (var member in targetType.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.MemberType == MemberTypes.Property || m.MemberType == MemberTypes.Field))
                {
                    if (member.IsDefined(typeof(IgnoreMapAttribute)))
                    {
                        map.ForMember(member.Name, opt => opt.Ignore());
                        continue;
                    }

                    var mapFrom = member.GetCustomAttribute<MapFromAttribute>();
                    var sourceMember = mapFrom == null
                        ? null
                        : type.GetMember(mapFrom.MatchingName, MemberTypes.Property | MemberTypes.Field,
                            BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).FirstOrDefault();
                    if (sourceMember != null)
                    {
                        map.ForMember(member.Name, opt => opt.MapFrom(new AttributeMapResolver(sourceMember)));
                    }
                }
            }
        }
    }
}
