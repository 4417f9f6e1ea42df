using System.Collections.Generic;

namespace Galbenia.Collections
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True for a null collection or one with no items.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this ICollection<T> source)
        {
            return source == null || source.Count == 0;
        }
    }
}
