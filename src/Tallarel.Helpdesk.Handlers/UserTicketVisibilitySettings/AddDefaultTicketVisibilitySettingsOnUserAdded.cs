/*
 * When a user is added, creates that user's default ticket visibility settings through the
 * settings service and commits them straight away through the unit of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.UserTicketVisibilitySettings
{
    public class AddDefaultTicketVisibilitySettingsOnUserAdded : IHandle<UserAdded>
    {
        private readonly IUserTicketVisibilitySettingsService _ticketVisibilitySettingsService;
        private readonly IUnitOfWork _unitOfWork;

        public AddDefaultTicketVisibilitySettingsOnUserAdded(
            IUserTicketVisibilitySettingsService ticketVisibilitySettingsService,
            IUnitOfWork unitOfWork)
        {
            _ticketVisibilitySettingsService = ticketVisibilitySettingsService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserAdded domainEvent)
        {
            _ticketVisibilitySettingsService.AddDefaultTicketVisibilitySettings(domainEvent.UserId);

            // Unlike the role-change handler, this save always runs, whatever role the new user
            // has.
            _unitOfWork.SaveChanges();
        }
    }
}
