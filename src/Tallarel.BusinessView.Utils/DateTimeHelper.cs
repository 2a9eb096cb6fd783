using System;

namespace Tallarel.BusinessView.Utils
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// The start of the local day that holds the given UTC time, as UTC: the StartOfUnit under
        /// which the compacting keeps that day's activity.
        /// </summary>
        public static DateTime ConvertDateTimeFromUtcToDay(DateTime utcDateTime)
        {
            var localDay = DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc).ToLocalTime().Date;
            return DateTime.SpecifyKind(localDay, DateTimeKind.Local).ToUniversalTime();
        }
    }
}
