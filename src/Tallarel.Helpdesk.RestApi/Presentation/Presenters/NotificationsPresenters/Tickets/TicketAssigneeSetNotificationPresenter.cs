/*
 * Converts a domain assignee-set notification into its REST resource: the shared generic ToRest
 * builds it, then the new assignee, origin user and ticket fields are copied on.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketAssigneeSetNotificationPresenter
	{
		public static RestTickets.TicketAssigneeSetNotification ToRest(
			this DomainTickets.TicketAssigneeSetNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketAssigneeSetNotification, RestTickets.TicketAssigneeSetNotification>();
			// Only the new assignee goes through AsUserExtended after ToRest; the origin user
			// below gets plain ToRest.
			resource.NewAssignee = notification.NewAssignee.ToRest().AsUserExtended();
			resource.OriginUser = notification.OriginUser.ToRest();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
