/*
 * Converts a domain subject-changed-by-automation notification into its REST resource, built by
 * the ToTicketRest helper, then copies the old and new subject from the notification's
 * TicketEvent.
 */
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketSubjectUpdatedByAutomationNotificationPresenter
	{
		public static RestTickets.TicketSubjectChangedByAutomationNotification ToRest(
			this DomainTickets.TicketSubjectChangedByAutomationNotification notification)
		{
			var resource = notification.ToTicketRest<RestTickets.TicketSubjectChangedByAutomationNotification>();
			// The subjects come from TicketEvent, not from top-level notification fields.
			resource.NewSubject = notification.TicketEvent.NewSubject;
			resource.OldSubject = notification.TicketEvent.OldSubject;
			return resource;
		}
	}
}
