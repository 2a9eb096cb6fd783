/*
 * Holds the SLA report request filter. The checksum provider sorts AssigneeIds and hashes all
 * eight properties, and the builder's assignee filter reads AllAssignees, Unassigned and
 * AssigneeIds.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports
{
    public class Parameters
    {
        public bool AllAssignees { get; set; }

        public int[] AssigneeIds { get; set; }

        public DateTime EndDate { get; set; }

        public Guid? MetricId { get; set; }

        public ReportType ReportType { get; set; }

        public DateTime StartDate { get; set; }

        public TimeZoneInfo TimeZoneInfo { get; set; }

        public bool Unassigned { get; set; }
    }
}
