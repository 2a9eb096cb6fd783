/*
 * Request settings deserialized from a report's JSON; start and end are local times in
 * TimeZoneInfo, and UserIds selects whose reactions count.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using System;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    public class Parameters
    {
        public bool AllUsers { get; set; }
        public DateTime EndDate { get; set; }
        public ReportType ReportType { get; set; }
        public DateTime StartDate { get; set; }
        public TimeZoneInfo TimeZoneInfo { get; set; }
        public int[] UserIds { get; set; }
    }
}
