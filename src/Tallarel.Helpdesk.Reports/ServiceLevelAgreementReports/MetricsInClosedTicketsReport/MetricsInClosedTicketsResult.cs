/*
 * Result of the closed-tickets report: a list of rows and a list of total rows, both created empty
 * and exposed without setters.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    using System.Collections.Generic;

    public class MetricsInClosedTicketsResult : IReportResult
    {
        public MetricsInClosedTicketsResult()
        {
            Total = new List<MetricsInClosedTicketsItem>();
            Items = new List<MetricsInClosedTicketsItem>();
        }

        public List<MetricsInClosedTicketsItem> Items { get; }

        public List<MetricsInClosedTicketsItem> Total { get; }
    }
}
