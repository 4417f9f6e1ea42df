/*
 * Converts strings to double for AutoMapper, returning 0 for blank text.
 */
using System;
using AutoMapper;

namespace Galbenia.AutoMappers.TypeConverters
{
    public class StringToDoubleConverter : ITypeConverter<string, double>
    {
        /// <summary>
        /// 字符串转换为 double 类型
        /// </summary>
        public double Convert(string source, double destination, ResolutionContext context)
        {
            if (string.IsNullOrWhiteSpace(source))
                return 0;

            double result = 0;
            // Unparsable text such as "1.2.3" also gives 0, so a failed parse cannot be told apart
            // from a real zero.
            if (double.TryParse(source, out result))
                return result;

            return 0;
        }
    }
}
