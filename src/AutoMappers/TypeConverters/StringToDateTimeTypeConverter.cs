/*
 * Converts strings to DateTime for AutoMapper. Blank text gives DateTime.MinValue; other text goes
 * through Convert.ToDateTime, which throws FormatException when it cannot read it.
 */
using System;
using AutoMapper;

namespace Galbenia.AutoMappers.TypeConverters
{
    public class StringToDateTimeTypeConverter : ITypeConverter<string, DateTime>
    {
        /// <summary>
        /// 字符串转换为 DateTime 类型
        /// </summary>
        public DateTime Convert(string source, DateTime destination, ResolutionContext context)
        {
            if (string.IsNullOrWhiteSpace(source))
                return DateTime.MinValue;

            return System.Convert.ToDateTime(source);
        }
    }
}
