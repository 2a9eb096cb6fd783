/*
 * Reruns the running state of service level metrics after a ticket update that includes status
 * changes. It loads the StatusChanged events whose ids the update lists. For each one it gives the
 * running processor an origin built from that event and processes the event's ticket. It saves
 * once after the loop.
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
    public class CheckSLAMetricRunningOnTicketUpdated : ISequenceElement<TicketUpdated>
    {
        private readonly IServiceLevelAgreementMetricRunningProcessor _serviceLevelAgreementMetricRunningProcessor;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        private readonly IUnitOfWork _unitOfWork;

        public CheckSLAMetricRunningOnTicketUpdated(ITicketEventRepository ticketEventRepository,
                                                    IServiceLevelAgreementMetricRunningProcessor serviceLevelAgreementMetricRunningProcessor,
                                                    IUnitOfWork unitOfWork,
                                                    ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _ticketEventRepository = ticketEventRepository;
            _serviceLevelAgreementMetricRunningProcessor = serviceLevelAgreementMetricRunningProcessor;
            _unitOfWork = unitOfWork;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        public void Handle(TicketUpdated domainEvent)
        {
            // This query does not check that an event's ticket is the updated ticket, as
            // CheckSLAMetricOnTicketUpdated does, so the update's event ids alone decide which
            // events are processed. Distinct drops repeated events, by their equality, before the
            // list is built.
            foreach (var ticketEvent in _ticketEventRepository.GetAll()
                                                              .Where(e => domainEvent.EventIds.Contains(e.Id) && e.Type == TicketEventType.StatusChanged)
                                                              .Distinct()
                                                              .ToList())
            {
                // One origin per status change, so two status changes in one update give two
                // Process calls, each with its own event as cause.
                _serviceLevelAgreementMetricRunningProcessor.CurrentTicketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(ticketEvent);
                _serviceLevelAgreementMetricRunningProcessor.Process(ticketEvent.Ticket);
            }

            // Saves even when the update held no status change.
            _unitOfWork.SaveChanges();
        }
    }
}
