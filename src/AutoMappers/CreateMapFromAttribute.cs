using System;
using AutoMapper;
using Galbenia.Collections;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// The mirror of CreateMapToAttribute: maps each target type to the annotated type, validating
    /// the annotated type's members by default and scanning the types of its members.
    /// </summary>
    public class CreateMapFromAttribute : AutoMapAttributeBase
    {
        public MemberList MemberList { get; set; } = MemberList.Destination;

        public CreateMapFromAttribute(params Type[] targetTypes)
            : base(targetTypes)
        {
            ScanProperty = true;
        }

        public override void CreateMap(IMapperConfigurationExpression configuration, Type type)
        {
            if (TargetTypes.IsNullOrEmpty())
            {
                return;
            }

            foreach (var targetType in TargetTypes)
            {
                configuration.CreateAutoAttributeMaps(targetType, new[] { type }, MemberList);
            }

            if (!ScanProperty)
            {
                return;
            }

            foreach (var memberType in findTypes(type))
            {
                configuration.CreateAutoAttributeMaps(memberType);
            }
        }
    }
}
