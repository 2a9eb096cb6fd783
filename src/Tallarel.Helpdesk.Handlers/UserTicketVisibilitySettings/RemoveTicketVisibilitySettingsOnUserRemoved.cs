/*
 * When a user is removed, has the settings service remove that user's ticket visibility settings,
 * then commits the removal through the unit of work in the same call.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.UserTicketVisibilitySettings
{
    public class RemoveTicketVisibilitySettingsOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IUserTicketVisibilitySettingsService _ticketVisibilitySettingsService;
        private readonly IUnitOfWork _unitOfWork;

        public RemoveTicketVisibilitySettingsOnUserRemoved(IUserTicketVisibilitySettingsService ticketVisibilitySettingsService,
            IUnitOfWork unitOfWork)
        {
            _ticketVisibilitySettingsService = ticketVisibilitySettingsService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserRemoved domainEvent)
        {
            _ticketVisibilitySettingsService.RemoveTicketVisibilitySettings(domainEvent.UserId);

            // The save comes after the service call, so the deletions it stages are persisted
            // before the handler returns.
            _unitOfWork.SaveChanges();
        }
    }
}
