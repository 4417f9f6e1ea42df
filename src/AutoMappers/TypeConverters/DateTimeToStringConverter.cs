/*
 * AutoMapper converter that writes a DateTime as year-month-day and 24-hour time to the second,
 * using the invariant culture so the output ignores thread culture.
 */
using System;
using System.Globalization;
using AutoMapper;

namespace Galbenia.AutoMappers.TypeConverters
{
    public class DateTimeToStringConverter : ITypeConverter<DateTime, string>
    {
        /// <summary>
        /// DateTime 转换为字符串
        /// </summary>
        public string Convert(DateTime source, string destination, ResolutionContext context)
        {
            return source.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
        }
    }
}
