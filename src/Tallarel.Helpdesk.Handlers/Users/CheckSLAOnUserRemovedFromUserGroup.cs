/*
 * Re-runs service level agreement metrics on the tickets a user is involved in after that user
 * leaves a user group. The handler resolves the user, then loads every ticket where that user is
 * requester or assignee. It gives the SLA processor an event origin built from the domain event,
 * runs the processor on each ticket, and saves once at the end.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class CheckSLAOnUserRemovedFromUserGroup : IHandle<UserRemovedFromUserGroup>
    {
        private readonly IServiceLevelAgreementMetricProcessor _serviceLevelAgreementProcessor;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public CheckSLAOnUserRemovedFromUserGroup(
            IUnitOfWork unitOfWork,
            ITicketRepository ticketRepository,
            IServiceLevelAgreementMetricProcessor serviceLevelAgreementProcessor,
            IUserService userService,
            ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _unitOfWork = unitOfWork;
            _ticketRepository = ticketRepository;
            _serviceLevelAgreementProcessor = serviceLevelAgreementProcessor;
            _userService = userService;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        public void Handle(UserRemovedFromUserGroup domainEvent)
        {
            // An unknown user id ends the handler with nothing processed or saved.
            if (!_userService.TryGetUser(domainEvent.UserId, out var user)) return;

            var tickets = _ticketRepository
                .GetAll()
                .Where(t => t.Requester.Id == user.Id || t.Assignee.Id == user.Id)
                .ToList();

            // The origin is set on the shared processor before the loop, so every Process call in
            // this handler runs with the same origin.
            _serviceLevelAgreementProcessor.CurrentTicketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(domainEvent);

            foreach (var ticket in tickets)
            {
                _serviceLevelAgreementProcessor.Process(ticket);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
