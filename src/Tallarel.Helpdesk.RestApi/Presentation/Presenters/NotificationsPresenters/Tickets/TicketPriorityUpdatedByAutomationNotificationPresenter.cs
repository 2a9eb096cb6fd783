/*
 * Presents a ticket priority change made by an automation. ToTicketRest creates the ticket
 * resource, and an injected priority presenter converts the new and old priorities from the ticket
 * event onto it.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
    using DomainModel;
    using DomainModel.Notifications.Tickets;

    public class TicketPriorityUpdatedByAutomationNotificationPresenter
        :IPresenter<TicketPriorityChangedByAutomationNotification, RestModels.Resources.Notifications.Tickets.TicketPriorityChangedByAutomationNotification>
    {
        /// <summary>
        /// This is set once by the constructor and shared by every Present call on this instance.
        /// </summary>
        private readonly IPresenter<DomainModel.Priority, RestModels.Resources.Priorities.Priority> _priorityPresenter;

        public TicketPriorityUpdatedByAutomationNotificationPresenter(IPresenter<DomainModel.Priority, RestModels.Resources.Priorities.Priority> priorityPresenter)
        {
            _priorityPresenter = priorityPresenter;
        }

        public RestModels.Resources.Notifications.Tickets.TicketPriorityChangedByAutomationNotification Present(TicketPriorityChangedByAutomationNotification notification)
        {
            var result = notification.ToTicketRest<RestModels.Resources.Notifications.Tickets.TicketPriorityChangedByAutomationNotification>();
            // Both priorities come from TicketEvent, so the notification must carry its event.
            result.NewPriority = _priorityPresenter.Present(notification.TicketEvent.NewPriority);
            result.OldPriority = _priorityPresenter.Present(notification.TicketEvent.OldPriority);
            return result;
        }
    }
}
