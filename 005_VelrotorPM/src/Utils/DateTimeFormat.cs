/*
 * Formats dates as long date strings, using a format pattern read from the localized resources.
 */
using System;
using Velrotor.PM.Properties;

namespace Velrotor.PM.Utils
{
    internal class DateTimeFormat
    {
        public static string LongDateFormat
        {
            get { return Resources.Text_LongDateFormat; }
        }

        public static string ToLongDateString(DateTime value)
        {
            return value.ToString(LongDateFormat);
        }
    }
}
