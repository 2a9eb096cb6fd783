/*
 * Handles MessageFromDisabledOrNotActivatedUser by passing the whole event to the matching error
 * notifications generator and then calling SaveChanges on the unit of work. The handler reads no
 * field of the event itself. The save runs only if CreateNotifications returns without throwing.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.GeneralNotifications.Errors;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Errors
{
    public class AddNotificationsOnMessageFromDisabledOrNotActivatedUser : IHandle<MessageFromDisabledOrNotActivatedUser>
    {
        private readonly ErrorMessageFromDisabledOrNotActivatedUserNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsOnMessageFromDisabledOrNotActivatedUser(
            ErrorMessageFromDisabledOrNotActivatedUserNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(MessageFromDisabledOrNotActivatedUser domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
