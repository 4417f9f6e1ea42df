/*
 * Attribute whose CreateMap passes the decorated type, its target types and MemberList to
 * CreateAutoAttributeMaps, then, when ScanProperty is set, calls CreateAutoAttributeMaps for each
 * type findTypes yields for it. When no target types are given it returns before doing either
 * step.
 */
using System;
using AutoMapper;
using Galbenia.Collections;

namespace Galbenia.AutoMappers
{
    public class CreateMapToAttribute : AutoMapAttributeBase
    {
        /// <summary>
        /// Defaults to MemberList.Source, so AutoMapper validation checks the source side's members
        /// unless a constructor sets another value.
        /// </summary>
        public MemberList MemberList { get; set; } = MemberList.Source;

        public CreateMapToAttribute(params Type[] targetTypes)
            : base(targetTypes)
        {
            ScanProperty = true;
        }

        public CreateMapToAttribute(bool isScanProperty, params Type[] targets)
            : base(targets)
        {
            ScanProperty = isScanProperty;
        }

        public CreateMapToAttribute(MemberList memberList, params Type[] targetTypes)
            : this(targetTypes)
        {
            MemberList = memberList;
            ScanProperty = true;
        }

        public override void CreateMap(IMapperConfigurationExpression configuration, Type type)
        {
            if (TargetTypes.IsNullOrEmpty())
            {
                return;
            }

            configuration.CreateAutoAttributeMaps(type, TargetTypes, MemberList);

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
