/*
 * Converts a domain status-changed-by-automation notification into its REST resource: the shared
 * generic ToRest builds it, then the statuses and ticket fields are copied on.
 */
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketStatusUpdatedByAutomationNotificationPresenter
	{
		public static RestTickets.TicketStatusChangedByAutomationNotification ToRest(
			this DomainTickets.TicketStatusChangedByAutomationNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketStatusChangedByAutomationNotification, RestTickets.TicketStatusChangedByAutomationNotification>();
			// The old and new statuses are copied unchanged, with no conversion, and no origin
			// user is set.
			resource.NewStatus = notification.NewStatus;
			resource.OldStatus = notification.OldStatus;
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
