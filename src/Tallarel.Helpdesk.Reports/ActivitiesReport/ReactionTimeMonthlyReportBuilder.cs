/*
 * Splits the report into calendar months stepping from the local start date, each period running
 * one local month and shown in local time.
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
    internal class ReactionTimeMonthlyReportBuilder : BaseReactionTimeReportBuilder<DateTime>
    {
        public ReactionTimeMonthlyReportBuilder(ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
        {
        }

        public override ReportType ReportType => ReportType.ReactionTimeMonths;

        protected override Func<ReactionComment, bool> FilterPredicate(DateTime element, Parameters parameters)
        {
            // The month is added in local time, so the period ends on the same local day of the
            // next month whatever its length or daylight-saving shifts.
            var endDate = DateTimeZones.ConvertToUTC(DateTimeZones.ConvertFromUTC(element, parameters.TimeZoneInfo).AddMonths(1), parameters.TimeZoneInfo);
            return e => e.CommentCreationTime >= element && e.CommentCreationTime < endDate;
        }

        protected override IEnumerable<DateTime> GetDataRange(Parameters parameters)
        {
            var startDateLocal = parameters.StartDate;
            // Counts months from the year and month parts only, counting both ends: a start in
            // month 11 and an end in month 2 of the next year give 12 + 2 - 11 + 1 = 4 periods.
            return Enumerable.Range(0, (parameters.EndDate.Year - startDateLocal.Year) * 12 + parameters.EndDate.Month - startDateLocal.Month + 1).Select(offset => DateTimeZones.ConvertToUTC(startDateLocal.AddMonths(offset), parameters.TimeZoneInfo));
        }

        protected override object PresentIdentifier(DateTime date, Parameters parameters)
        {
            return DateTimeZones.ConvertFromUTC(date, parameters.TimeZoneInfo);
        }
    }
}
