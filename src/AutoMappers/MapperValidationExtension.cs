/*
 * Translates a MapperValidation choice into AutoMapper's MemberList, which decides which side's
 * members configuration validation checks.
 */
using AutoMapper;

namespace Galbenia.AutoMappers
{
    public enum MapperValidation
    {
        Destination,

        Source,

        None,
    }

    public static class MapperValidationExtension
    {
        public static MemberList ToMemberList(this MapperValidation member)
        {
            switch (member)
            {
                case MapperValidation.Destination:
                    return MemberList.Destination;

                case MapperValidation.Source:
                    return MemberList.Source;

                // Covers None and any value outside the enum, e.g. (MapperValidation)7.
                default:
                    return MemberList.None;
            }
        }
    }

}
