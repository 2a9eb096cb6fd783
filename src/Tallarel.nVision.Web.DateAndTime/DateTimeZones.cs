using System;

namespace Tallarel.nVision.Web.DateAndTime
{
    /// <summary>
    /// Converts between UTC, as stored, and the wall-clock time of a report's time zone.
    /// </summary>
    public class DateTimeZones
    {
        /// <summary>
        /// The zone configured by its id; the machine's own zone is taken as it is, whatever its
        /// id is on this system.
        /// </summary>
        public TimeZoneInfo FindTimeZoneInfo(string timeZoneId)
        {
            return timeZoneId == TimeZoneInfo.Local.Id ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
        }

        /// <summary>
        /// The date is read as wall-clock time in timeZone, whatever its Kind says.
        /// </summary>
        public DateTime ConvertToUTC(DateTime localDate, TimeZoneInfo timeZone)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localDate, DateTimeKind.Unspecified), timeZone);
        }

        /// <summary>
        /// The date is read as UTC, whatever its Kind says.
        /// </summary>
        public DateTime ConvertFromUTC(DateTime utcDate, TimeZoneInfo timeZone)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcDate, DateTimeKind.Utc), timeZone);
        }
    }
}
