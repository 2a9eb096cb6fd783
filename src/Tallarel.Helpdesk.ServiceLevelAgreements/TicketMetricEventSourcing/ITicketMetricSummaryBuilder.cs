/*
 * Builds a summary of one ticket metric, with an optional now that defaults to null.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing
{
    public interface ITicketMetricSummaryBuilder
    {
        TicketMetricSummary Build(Ticket ticket, Metric metric, DateTime? now = null);
    }
}
