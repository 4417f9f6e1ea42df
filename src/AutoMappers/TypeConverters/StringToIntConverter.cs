/*
 * Converts strings to int for AutoMapper, returning 0 for blank text.
 */
using System;
using AutoMapper;

namespace Galbenia.AutoMappers.TypeConverters
{
    public class StringToIntConverter : ITypeConverter<string, int>
    {
        /// <summary>
        /// 字符串转换为 int 类型
        /// </summary>
        public int Convert(string source, int destination, ResolutionContext context)
        {
            if (string.IsNullOrWhiteSpace(source))
                return 0;

            int result = 0;
            // int.TryParse rejects "12.5" and out-of-range "3000000000", so both end as 0.
            if (int.TryParse(source, out result))
                return result;

            return 0;
        }
    }
}
