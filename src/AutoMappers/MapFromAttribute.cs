using System;

namespace Galbenia.AutoMappers
{
    /// <summary>
    ///     Specifies that this property maps to a source property with a different name
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MapFromAttribute : Attribute
    {
        /// <summary>
        /// matchingName is the source member name; the lookup ignores case.
        /// </summary>
        public MapFromAttribute(string matchingName)
        {
            MatchingName = matchingName;
        }

        public string MatchingName { get; }
    }
}
