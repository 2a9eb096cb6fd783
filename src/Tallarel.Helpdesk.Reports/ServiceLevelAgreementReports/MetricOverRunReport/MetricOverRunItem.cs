/*
 * Holds one row of the over-run report, one per ticket and metric, filled by
 * MetricOverRunReportBuilder.Process from a ticket's metric events.
 */
using System;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport
{
    public class MetricOverRunItem
    {
        #region Properties

        public object Assignee { get; set; }

        public object Category { get; set; }
        public object Identifier { get; set; }

        public object MetricArchiveDate { get; set; }

        /// <summary>
        /// Null when the ticket has no closed event for the metric.
        /// </summary>
        public DateTime? MetricEndDate { get; set; }

        public object MetricLimit { get; set; }

        public DateTime OverRunDate { get; set; }

        /// <summary>
        /// Uses the closed event's transgression time when one exists, otherwise the minutes
        /// elapsed since the over-run.
        /// </summary>
        public double OverRunMinutes { get; set; }

        public object Priority { get; set; }

        public object Requester { get; set; }

        public object ServiceLevelAgreement { get; set; }

        public object Ticket { get; set; }

        /// <summary>
        /// Null when the ticket never changed status to Closed.
        /// </summary>
        public DateTime? TicketClosedDate { get; set; }

        public object TimeResolveType { get; set; }

        #endregion
    }
}
