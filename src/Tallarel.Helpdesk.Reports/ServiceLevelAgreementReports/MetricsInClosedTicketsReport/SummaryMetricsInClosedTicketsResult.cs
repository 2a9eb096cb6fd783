/*
 * Result holding only a list of rows, created empty in the constructor; the summary builder puts a
 * single row into it.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    using System.Collections.Generic;

    public class SummaryMetricsInClosedTicketsResult : IReportResult
    {
        public SummaryMetricsInClosedTicketsResult()
        {
            Items = new List<MetricsInClosedTicketsItem>();
        }

        public List<MetricsInClosedTicketsItem> Items { get; }
    }
}
