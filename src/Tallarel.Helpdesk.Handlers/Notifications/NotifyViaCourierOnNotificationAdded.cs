/*
 * Turns a stored ticket notification into one call to the remote tickets module, chosen by the
 * notification type. The ticket is read again by its display id, so the subject and display id
 * sent are current. When that lookup returns null, nothing is sent. Only the decision-taken case
 * also queries the notification repository, to tell an acceptance from a rejection. The other
 * cases use just the event and the ticket.
 */
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Notifications.DomainEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Remote;

namespace Tallarel.Helpdesk.Handlers.Notifications
{
    /// <summary>
    /// Hands nVision's agent a ticket notification of its recipient, by the ticket's display id and
    /// subject as they are now. A ticket deleted meanwhile sends nothing.
    /// </summary>
    public class NotifyViaCourierOnNotificationAdded : IHandle<TicketNotificationAdded>
    {
        private readonly ITicketsRemoteModule _ticketsRemoteModule;
        private readonly ITicketRepository _ticketRepository;
        private readonly INotificationRepository _notificationRepository;

        public NotifyViaCourierOnNotificationAdded(ITicketsRemoteModule ticketsRemoteModule, ITicketRepository ticketRepository,
            INotificationRepository notificationRepository)
        {
            _ticketsRemoteModule = ticketsRemoteModule;
            _ticketRepository = ticketRepository;
            _notificationRepository = notificationRepository;
        }

        public void Handle(TicketNotificationAdded domainEvent)
        {
            var ticket = _ticketRepository.SingleOrDefaultAsNoTracking(domainEvent.TicketDisplayId);
            if (ticket == null)
            {
                return;
            }

            // Sent as the Guid's default string form, as the read handler does for the same id.
            var notificationId = domainEvent.NotificationId.ToString();
            // There is no default branch, so a notification type without a case here sends
            // nothing.
            switch (domainEvent.NotificationType)
            {
                case TicketNVisonAgentNotificationType.CommentAdded:
                    // A ticket without a requester passes null as the requester id.
                    _ticketsRemoteModule.NotifyNewTicketCommentNotificationAdded(domainEvent.UserId, ticket.Requester?.Id, ticket.Subject, ticket.DisplayId, notificationId);
                    break;
                case TicketNVisonAgentNotificationType.UserAddedAsWatcher:
                    _ticketsRemoteModule.NotifyUserAddedAsWatcher(domainEvent.UserId, domainEvent.OriginUserId, ticket.Subject, ticket.DisplayId, notificationId);
                    break;
                case TicketNVisonAgentNotificationType.TicketNeedDecision:
                    _ticketsRemoteModule.NotifyTicketNeedDecision(domainEvent.UserId, ticket.Subject, ticket.DisplayId, notificationId);
                    break;
                case TicketNVisonAgentNotificationType.TicketDecisionTaken:
                    // The stored notification tells an acceptance from a rejection.
                    var accepted = _notificationRepository.GetAll().Any(n => n.Id == domainEvent.NotificationId && n.Type == NotificationType.TicketWasAccepted);
                    // accepted is false when no stored notification has this id, or when its type
                    // is anything but TicketWasAccepted. A missing notification is therefore
                    // reported as a rejection.
                    _ticketsRemoteModule.NotifyTicketDecisionTaken(domainEvent.UserId, accepted, ticket.Subject, ticket.DisplayId, notificationId);
                    break;
            }
        }
    }
}
