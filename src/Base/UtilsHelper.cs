/*
 * Extension method that formats a DateTime as year-month-day with a 24-hour time, using the
 * invariant culture instead of the user's settings.
 */
using System;
using System.Globalization;

namespace PosFastFood.Base
{
    public static class UtilsHelper
    {
        public static string ToReadableFormat(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
