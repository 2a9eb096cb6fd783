/*
 * Splits the report into seven-day periods counted from the local start date rather than from a
 * fixed weekday, each shown in local time.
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
    internal class ReactionTimeWeeklyReportBuilder : BaseReactionTimeReportBuilder<DateTime>
    {
        public ReactionTimeWeeklyReportBuilder(ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
        {
        }

        public override ReportType ReportType => ReportType.ReactionTimeWeeks;

        protected override Func<ReactionComment, bool> FilterPredicate(DateTime element, Parameters parameters)
        {
            // Seven local days are added before converting back to UTC, so a week spanning a
            // daylight-saving change still ends at the same local time of day.
            var endDate = DateTimeZones.ConvertToUTC(DateTimeZones.ConvertFromUTC(element, parameters.TimeZoneInfo).AddDays(7), parameters.TimeZoneInfo);
            return e => e.CommentCreationTime >= element && e.CommentCreationTime < endDate;
        }

        protected override IEnumerable<DateTime> GetDataRange(Parameters parameters)
        {
            var startDateLocal = parameters.StartDate;
            // A partial final week still gets its own period: 15 days between start and end give
            // floor(15 / 7) = 2, plus 1 is 3 weeks.
            return Enumerable.Range(0, (int)Math.Floor(parameters.EndDate.Subtract(startDateLocal).TotalDays/7.0) + 1).Select(offset => DateTimeZones.ConvertToUTC(startDateLocal.AddDays(offset * 7), parameters.TimeZoneInfo));
        }

        protected override object PresentIdentifier(DateTime date, Parameters parameters)
        {
            return DateTimeZones.ConvertFromUTC(date, parameters.TimeZoneInfo);
        }
    }
}
