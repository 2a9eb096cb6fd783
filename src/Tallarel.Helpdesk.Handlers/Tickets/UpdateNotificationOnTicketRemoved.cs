/*
 * Handles ticket removal by having the notification repository mark the removed ticket as deleted
 * in notifications, then saving the unit of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class UpdateNotificationOnTicketRemoved : IHandle<TicketRemoved>
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly IUnitOfWork _unitOfWork;

        public UpdateNotificationOnTicketRemoved(INotificationRepository notificationRepository, IUnitOfWork unitOfWork)
        {
            _notificationRepository = notificationRepository;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketRemoved domainEvent)
        {
            // The event's display id is the only key passed to the repository.
            _notificationRepository.MarkTicketsInNotificationsAsDeleted(domainEvent.DisplayId);
            _unitOfWork.SaveChanges();
        }
    }
}
