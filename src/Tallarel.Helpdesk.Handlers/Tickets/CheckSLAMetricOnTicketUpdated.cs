/*
 * Reruns service level metrics for a ticket after an update that changed its priority, category,
 * assignee or requester. It loads the ticket events listed in the update, keeps those of these
 * four types that belong to the updated ticket, and calls the metric processor once per event.
 * Before each call it gives the processor an origin built from that event. All changes are saved
 * once at the end.
 */
using Tallarel.Helpdesk.Handlers.Sagas;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Core.Domain;
using System.Linq;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Step of a sequence for TicketUpdated. It recomputes metrics when priority, category,
    /// assignee or requester changed in this update.
    /// </summary>
    public class CheckSLAMetricOnTicketUpdated : ISequenceElement<TicketUpdated>
    {
        private readonly IServiceLevelAgreementMetricProcessor _serviceLevelAgreementMetricProcessor;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        private readonly IUnitOfWork _unitOfWork;

        public CheckSLAMetricOnTicketUpdated(IServiceLevelAgreementMetricProcessor serviceLevelAgreementMetricProcessor,
                                             ITicketEventRepository ticketEventRepository,
                                             IUnitOfWork unitOfWork,
                                             ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _serviceLevelAgreementMetricProcessor = serviceLevelAgreementMetricProcessor;
            _ticketEventRepository = ticketEventRepository;
            _unitOfWork = unitOfWork;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        public void Handle(TicketUpdated domainEvent)
        {
            // Besides the event ids, the filter checks that each event's ticket is the updated
            // ticket, so ids that point at events of another ticket are skipped. ToList runs the
            // query once, before any processing starts.
            foreach (var ticketEvent in _ticketEventRepository.GetAll()
                                                              .Where(e => domainEvent.EventIds.Contains(e.Id) &&
                                                                          (e.Type == TicketEventType.PriorityChanged ||
                                                                           e.Type == TicketEventType.CategoryChanged ||
                                                                           e.Type == TicketEventType.AssigneeChanged ||
                                                                           e.Type == TicketEventType.RequesterChanged))
                                                              .Where(e => e.Ticket.Id == domainEvent.Id)
                                                              .ToList())
            {
                // Set again for each event, so an update that changed both priority and assignee
                // gives two Process calls on the same ticket, each with its own origin.
                _serviceLevelAgreementMetricProcessor.CurrentTicketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(ticketEvent);
                _serviceLevelAgreementMetricProcessor.Process(ticketEvent.Ticket);
            }

            // Runs even when no event matched, so an update with none of the four change types
            // still saves.
            _unitOfWork.SaveChanges();
        }
    }
}
