/*
 * Converts strings to decimal for AutoMapper, returning zero instead of failing.
 */
using System;
using AutoMapper;

namespace Galbenia.AutoMappers.TypeConverters
{
    public class StringToDecimalConverter : ITypeConverter<string, decimal>
    {
        /// <summary>
        /// 字符串转换为 decimal 类型
        /// </summary>
        public decimal Convert(string source, decimal destination, ResolutionContext context)
        {
            if (string.IsNullOrWhiteSpace(source))
                return decimal.Zero;

            decimal result = 0;
            // TryParse uses the current culture; text like "abc", like a blank string, yields 0.
            if (decimal.TryParse(source, out result))
                return result;

            return decimal.Zero;
        }
    }
}
