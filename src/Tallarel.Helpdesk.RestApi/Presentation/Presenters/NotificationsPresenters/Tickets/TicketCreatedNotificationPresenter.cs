/*
 * Converts a domain ticket-created notification into its REST resource: the shared generic ToRest
 * builds it, then the assignee, requester, creator and ticket fields are copied on.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketCreatedNotificationPresenter
	{
		public static RestTickets.TicketCreatedNotification ToRest(
			this DomainTickets.TicketCreatedNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketCreatedNotification, RestTickets.TicketCreatedNotification>();
			// Only the assignee is null-guarded, so a null one leaves Assignee null. It is also
			// the only user that goes through AsUserExtended.
			resource.Assignee = notification.Assignee?.ToRest().AsUserExtended();
			resource.Requester = notification.Requester.ToRest();
			resource.Creator = notification.Creator.ToRest();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
