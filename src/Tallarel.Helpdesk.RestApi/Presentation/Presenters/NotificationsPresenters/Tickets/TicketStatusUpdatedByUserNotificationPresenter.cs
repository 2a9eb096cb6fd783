/*
 * Converts a domain status-changed-by-user notification into its REST resource: the shared generic
 * ToRest builds it, then the statuses, origin user and ticket fields are copied on.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketStatusUpdatedByUserNotificationPresenter
	{
		public static RestTickets.TicketStatusChangedByUserNotification ToRest(
			this DomainTickets.TicketStatusChangedByUserNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketStatusChangedByUserNotification, RestTickets.TicketStatusChangedByUserNotification>();
			// The statuses are copied unchanged; only the origin user needs conversion, via plain
			// ToRest, and that user is what sets this apart from the automation variant.
			resource.NewStatus = notification.NewStatus;
			resource.OldStatus = notification.OldStatus;
			resource.OriginUser = notification.OriginUser.ToRest();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
