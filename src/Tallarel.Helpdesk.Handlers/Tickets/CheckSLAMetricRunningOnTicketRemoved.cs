/*
 * Reruns service level metrics for a ticket that has been removed. It loads the ticket through a
 * repository that also returns deleted tickets and finds the ticket's TicketDeleted event. It sets
 * an origin built from that event on the processor, processes the ticket and then saves.
 */
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Recomputes metrics for a removed ticket, with its TicketDeleted event as origin.
    /// </summary>
    public class CheckSLAMetricRunningOnTicketRemoved : IHandle<TicketRemoved>
    {
        /// <summary>
        /// Typed as the metric processor interface, the same one CheckSLAMetricOnTicketUpdated
        /// uses, and not the running-processor interface that the other running handlers take.
        /// </summary>
        private readonly IServiceLevelAgreementMetricProcessor _serviceLevelAgreementMetricRunningProcessor;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;

        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CheckSLAMetricRunningOnTicketRemoved(ITicketRepositoryWithDeleted ticketRepository,
                                                    IServiceLevelAgreementMetricProcessor serviceLevelAgreementMetricRunningProcessor,
                                                    IUnitOfWork unitOfWork,
                                                    ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _ticketRepository = ticketRepository;
            _serviceLevelAgreementMetricRunningProcessor = serviceLevelAgreementMetricRunningProcessor;
            _unitOfWork = unitOfWork;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        public void Handle(TicketRemoved domainEvent)
        {
            // Single throws if no ticket, deleted or not, has this id. No not-found path is
            // handled here, so the exception leaves the handler.
            var ticket = _ticketRepository.GetAllWithDeleted().Single(t => t.Id == domainEvent.Id);
            // Expects exactly one TicketDeleted event. None, or a second one from a repeated removal,
            // makes Single throw.
            var ticketEvent = ticket.Events.Single(e => e.Type == TicketEventType.TicketDeleted);

            // The origin must be set before Process so that the metric changes are attributed to
            // the deletion event.
            _serviceLevelAgreementMetricRunningProcessor.CurrentTicketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(ticketEvent);
            _serviceLevelAgreementMetricRunningProcessor.Process(ticket);

            _unitOfWork.SaveChanges();
        }
    }
}
