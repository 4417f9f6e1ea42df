/*
 * Name mapper that lets a destination member marked with MapFromAttribute take its value from a
 * differently named source member. For each destination type it collects the marked members once.
 * For a requested destination member name, it finds the marked entry and returns the source member
 * whose name equals the attribute's MatchingName; both comparisons ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;
using AutoMapper.Configuration.Conventions;

namespace Galbenia.AutoMappers
{
    public class MapFromNameMapperAttributesMember : ISourceToDestinationNameMapper
    {
        private static readonly SourceCustomMember[] Empty = new SourceCustomMember[0];

        /// <summary>
        /// Cache keyed only by destination type and filled on first lookup. Types with no marked
        /// members store an empty array, so they are not scanned again.
        /// </summary>
        private readonly Dictionary<Type, SourceCustomMember[]> _allSourceMembers =
            new Dictionary<Type, SourceCustomMember[]>();

        #region ISourceToDestinationNameMapper 成员

        public MemberInfo GetMatchingMemberInfo(IGetTypeInfoMembers getTypeInfoMembers, TypeDetails typeInfo,
            Type destType, Type destMemberType, string nameToSearch)
        {
            SourceCustomMember[] sourceMembers;
            if (!_allSourceMembers.TryGetValue(destType, out sourceMembers))
            {
                // GetMembers returns public members only, so only public destination members
                // carrying the attribute count.
                IEnumerable<SourceCustomMember> result = destType.GetMembers()
                    .Where(item => item.GetCustomAttribute<MapFromAttribute>() != null)
                    .Select(desMembers => new SourceCustomMember(desMembers));

                sourceMembers = result == null ? Empty : result.ToArray();
                _allSourceMembers[destType] = sourceMembers;
            }

            if (sourceMembers.Length == 0)
            {
                return null;
            }

            // When no marked member matches, FirstOrDefault yields a default struct whose
            // SourceKey is null, so the blank check below returns null.
            SourceCustomMember matched =
                sourceMembers.Where(item => string.Compare(item.DestinationKey, nameToSearch, true) == 0)
                    .FirstOrDefault();
            var sourceNameKey = matched.SourceKey;
            if (string.IsNullOrWhiteSpace(sourceNameKey))
            {
                return null;
            }
            // Example: destination member FullName marked [MapFrom("name")] matches a source
            // member called Name.
            return
                getTypeInfoMembers.GetMemberInfos(typeInfo)
                    .Where(
                        member => string.Compare(member.Name, sourceNameKey, StringComparison.OrdinalIgnoreCase) == 0)
                    .FirstOrDefault();
        }

        #endregion

        private struct SourceCustomMember
        {
            public SourceCustomMember(MemberInfo desMember)
            {
                DesMember = desMember;
                DestinationKey = desMember.Name;
                Attribute = desMember.GetCustomAttribute<MapFromAttribute>(true);
                SourceKey = "";
                if (Attribute != null)
                {
                    SourceKey = Attribute.MatchingName;
                }
            }

            public MemberInfo DesMember { get; }

            public MapFromAttribute Attribute { get; }
            
            public string DestinationKey { get; private set; }

            public string SourceKey { get; private set; }
        }
    }
}
