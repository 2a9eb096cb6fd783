/*
 * Handles MessageFromAddressMatchingMultipleUsers by passing the whole event to the matching error
 * notifications generator and then calling SaveChanges on the unit of work. The handler reads no
 * field of the event itself. The save runs only if CreateNotifications returns without throwing.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.GeneralNotifications.Errors;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Errors
{
    public class AddNotificationsOnMessageFromAddressMatchingMultipleUsers : IHandle<MessageFromAddressMatchingMultipleUsers>
    {
        private readonly ErrorMessageFromEmailAddressMatchingMultipleUsersNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsOnMessageFromAddressMatchingMultipleUsers(
            ErrorMessageFromEmailAddressMatchingMultipleUsersNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(MessageFromAddressMatchingMultipleUsers domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
