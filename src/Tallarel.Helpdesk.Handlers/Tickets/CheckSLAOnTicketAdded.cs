using Tallarel.Helpdesk.Handlers.Sagas;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Core.Domain;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Step of a sequence for TicketAdded. It applies the metric processor to the new ticket, with
    /// the creation event as origin.
    /// </summary>
    public class CheckSLAOnTicketAdded : ISequenceElement<TicketAdded>
    {
        private readonly IServiceLevelAgreementMetricProcessor _serviceLevelAgreementProcessor;

        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CheckSLAOnTicketAdded(IServiceLevelAgreementMetricProcessor serviceLevelAgreementProcessor,
                                     ITicketEventRepository ticketEventRepository,
                                     ITicketRepository ticketRepository,
                                     IUnitOfWork unitOfWork,
                                     ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _serviceLevelAgreementProcessor = serviceLevelAgreementProcessor;
            _ticketEventRepository = ticketEventRepository;
            _ticketRepository = ticketRepository;
            _unitOfWork = unitOfWork;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        public void Handle(TicketAdded domainEvent)
        {
            // Uses Get rather than TryGet, so unlike the merge handler this step does not skip a
            // ticket that is gone. Its outcome in that case depends on the repository.
            var ticket = _ticketRepository.Get(domainEvent.TicketId);
            var ticketEvent = _ticketEventRepository.Get(domainEvent.TicketCreatedEventId);

            // The origin must be set before Process so that the metric entries point to the
            // ticket-created event.
            _serviceLevelAgreementProcessor.CurrentTicketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(ticketEvent);
            _serviceLevelAgreementProcessor.Process(ticket);

            _unitOfWork.SaveChanges();
        }
    }
}
