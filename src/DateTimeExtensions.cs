/*
 * Date helpers that format DateTime values with the invariant culture and round-trip them through
 * strings to drop parts of the value. The ConverterDate overloads and ConvertLongDate all go
 * through ConverterDateFormat. It formats with a pattern, parses the text back, and returns a
 * caller-chosen default when parsing fails. The month helpers use day and month arithmetic on the
 * value itself.
 */
using System;
using System.Globalization;

namespace Galbenia
{
    public static class DateTimeExtensions
    {

        #region 当前日期
        /// <summary>
        /// 获取当前日期，返回格式年月日
        /// </summary>
        /// <returns>返回格式yyyy-MM-dd</returns>
        public static string GetCruDate()
        {
            return DateTime.Today.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
        }
        #endregion

        /// <summary>
        /// 转换为2017-01-01 11:30:30这种格式
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string LongDataFormatCN(this DateTime obj)
        {
            return FormatCN(obj, "yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 让111-11-11的时间的时分秒为当前的时间
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DateTime ToDayAppendNowTime(this DateTime obj)
        {
            // Keeps the date of obj and swaps in the current local time. It builds a string such
            // as 2017-01-01 14:05:09 and parses it with Convert.ToDateTime, which reads it with
            // the current culture; fractions of a second are lost.
            return Convert.ToDateTime(FormatCN(obj, "yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss"));
        }

        public static string FormatCN(this DateTime obj)
        {
            return FormatCN(obj, "yyyy-MM-dd");
        }

        /// <summary>
        /// With the invariant culture, ':' stays the time separator and the Gregorian calendar is
        /// used whatever the thread culture is. The other FormatCN overload and LongDataFormatCN
        /// pass fixed patterns into this method.
        /// </summary>
        public static string FormatCN(this DateTime obj, string format)
        {
            return obj.ToString(format, DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// 转换DateTime为yyyy-mm-dd
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DateTime ConverterDate(this DateTime obj)
        {
            return ConverterDateFormat(obj, DateTime.MinValue, "yyyy-MM-dd");
        }

        /// <summary>
        /// 转换DateTime为yyyy-mm-dd
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static DateTime ConverterDate(this DateTime obj, DateTime defaultValue)
        {
            return ConverterDateFormat(obj, defaultValue, "yyyy-MM-dd");
        }

        /// <summary>
        /// 转换为yyyy-MM-dd HH:mm:ss
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>

        public static DateTime ConvertLongDate(this DateTime obj)
        {
            // The fallback here is DateTime.Now rather than MinValue, and the round trip drops
            // milliseconds.
            return ConverterDateFormat(obj, DateTime.Now, "yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 转换DateTime为制定的格式
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static DateTime ConverterDate(this DateTime obj, string format)
        {
            return ConverterDateFormat(obj, DateTime.MinValue, format);
        }

        /// <summary>
        /// 转换DateTime为指定的格式
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defaultValue"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static DateTime ConverterDateFormat(this DateTime obj, DateTime defaultValue,
            string format = "yyyy-MM-dd")
        {
            try
            {
                DateTime date;
                // Truncates by round trip: with "yyyy-MM-dd", 2017-01-01 11:30:30.250 becomes
                // 2017-01-01 00:00:00. TryParse reads with the current culture, so a pattern it
                // cannot read yields defaultValue.
                if (DateTime.TryParse(obj.ToString(format, DateTimeFormatInfo.InvariantInfo), out date))
                {
                    return date;
                }
                return defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }


        /// <summary>
        /// 将当前日期取月份，置空日期
        /// </summary>
        /// <returns></returns>
        public static string FirstOfNow()
        {
            // Formats with the current culture rather than the invariant one. For 2017-03-15 the
            // result is "2017-03-01".
            return DateTime.Now.ToString("yyyy-MM") + "-01";
        }

        /// <summary>
        /// 获得本月第一天的string日期
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="format">时间格式</param>
        /// <returns></returns>
        public static string FirstDayOfMonth_String(this DateTime obj, string format = "yyyy-MM-dd")
        {
            return obj.FirstDayOfMonth().ToString(format, DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        ///  获得本月第一天的datetime日期
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DateTime FirstDayOfMonth(this DateTime obj)
        {
            // Subtracting Day - 1 days keeps the time of day: 2017-03-15 10:00 minus 14 days gives
            // 2017-03-01 10:00.
            return obj.AddDays(1 - obj.Day);
        }


        public static string LastDayOfMonth_String(this DateTime datetime, string format = "yyyy-MM-dd")
        {
            return datetime.LastDayOfMonth().ToString(format, DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// 获取某月的最后一天
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime LastDayOfMonth(this DateTime datetime)
        {
            var firstDayOfMonth = datetime.AddDays(1 - datetime.Day);
            // Adding a month to the first day and stepping back one day copes with months of
            // different lengths. For example, 2016-02-10 goes to 2016-02-01, then 2016-03-01, then
            // 2016-02-29.
            var lastDay = firstDayOfMonth.AddMonths(1).AddDays(-1);
            return lastDay;
        }


    }
}
