/*
 * Splits the report into local calendar days, each period starting at local midnight converted to
 * UTC and shown back in local time.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    /// <summary>
    /// Report will count number of tickets first answered within the time spans: 0h - 1h, 1h - 8h, 8h - 24h, 24+h for each day.
    /// </summary>
    internal class ReactionTimeDailyReportBuilder : BaseReactionTimeReportBuilder<DateTime>
    {
        public ReactionTimeDailyReportBuilder(ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
        {
        }

        public override ReportType ReportType => ReportType.ReactionTimeDays;

        protected override Func<ReactionComment, bool> FilterPredicate(DateTime element, Parameters parameters)
        {
            // The end is found in local time and converted back, so a day that gains or loses an
            // hour at a daylight-saving change still ends at the next local midnight.
            var endDate = DateTimeZones.ConvertToUTC(DateTimeZones.ConvertFromUTC(element, parameters.TimeZoneInfo).AddDays(1), parameters.TimeZoneInfo);
            return e => e.CommentCreationTime >= element && e.CommentCreationTime < endDate;
        }

        protected override IEnumerable<DateTime> GetDataRange(Parameters parameters)
        {
            var startDateLocal = parameters.StartDate;
            // One element per day, counting both ends, with fractional days cut off: a start at
            // 00:00 and an end at 12:00 two days later give 2.5 days, cast to 2, plus 1 is 3 days.
            return Enumerable.Range(0, (int)parameters.EndDate.Subtract(startDateLocal).TotalDays + 1).Select(offset => DateTimeZones.ConvertToUTC(startDateLocal.AddDays(offset), parameters.TimeZoneInfo));
        }

        protected override object PresentIdentifier(DateTime date, Parameters parameters)
        {
            return DateTimeZones.ConvertFromUTC(date, parameters.TimeZoneInfo);
        }
    }
}
