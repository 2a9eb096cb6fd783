/*
 * After a user is added to a user group, re-runs SLA metrics for each ticket where that user is
 * requester or assignee. The user is looked up first and the matching tickets are collected into a
 * list. The processor's CurrentTicketMetricEventOrigin is then set from the factory, each ticket
 * is processed, and a single SaveChanges commits the results.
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
    public class CheckSlaOnUserAddedToUserGroup : IHandle<UserAddedToUserGroup>
    {
        private readonly IServiceLevelAgreementMetricProcessor _serviceLevelAgreementProcessor;
        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public CheckSlaOnUserAddedToUserGroup(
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

        public void Handle(UserAddedToUserGroup domainEvent)
        {
            // If TryGetUser fails, the event is dropped without notice: no tickets are loaded and
            // nothing is saved.
            if (!_userService.TryGetUser(domainEvent.UserId, out var user)) return;

            // ToList runs the query before processing starts, so the set of tickets stays fixed
            // while Process works on them.
            var tickets = _ticketRepository
                .GetAll()
                .Where(t => t.Requester.Id == user.Id || t.Assignee.Id == user.Id)
                .ToList();

            _serviceLevelAgreementProcessor.CurrentTicketMetricEventOrigin = _ticketMetricEventOriginFactory.Create(domainEvent);

            foreach (var ticket in tickets)
            {
                _serviceLevelAgreementProcessor.Process(ticket);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
