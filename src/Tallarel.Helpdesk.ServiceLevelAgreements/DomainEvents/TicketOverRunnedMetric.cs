/*
 * Marker domain event with no properties; besides the public constructor taking a
 * TicketMetricEvent, a protected parameterless constructor lets derived types build it.
 */
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;


namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class TicketOverRunnedMetric : IDomainEvent
    {
        public TicketOverRunnedMetric(TicketMetricEvent ticketMetricEvent)
        {

        }

        protected TicketOverRunnedMetric()
        {
        }
    }
}
