/*
 * Formats dates with a long-date pattern read from the resource strings; ToLongDateString passes
 * that pattern to DateTime.ToString.
 */
using System;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Util
{
    class DateTimeFormat
    {
        #region ### Properties ###

        public static string LongDateFormat
        {
            get { return Resources.Text_LongDateFormat; }
        }

        #endregion


        #region ### Public Methods ###

        public static string ToLongDateString(DateTime value)
        {
            return value.ToString(LongDateFormat);
        }

        #endregion
    }
}
