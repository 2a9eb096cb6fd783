/*
 * Adds an Additionally list to the closed-tickets result, created empty in the constructor so
 * callers can add to it directly.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    using System.Collections.Generic;

    public class ExtendMetricsInClosedTicketsResult : MetricsInClosedTicketsResult
    {
        public ExtendMetricsInClosedTicketsResult()
        {
            Additionally = new List<MetricsInClosedTicketsItem>();
        }

        public List<MetricsInClosedTicketsItem> Additionally { get; }
    }
}
