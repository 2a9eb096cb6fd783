/*
 * Minimal base row for SLA report builders, whose type parameter must derive from it.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports
{
    internal class MetricDto
    {
        public Ticket Ticket { get; set; }
    }
}
