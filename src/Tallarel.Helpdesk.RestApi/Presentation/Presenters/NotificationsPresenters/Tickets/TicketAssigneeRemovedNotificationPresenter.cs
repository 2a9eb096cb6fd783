/*
 * Converts a domain assignee-removed notification into its REST resource: the shared generic
 * ToRest builds it, then the former assignee, origin user and ticket fields are copied on.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketAssigneeRemovedNotificationPresenter
	{
		public static RestTickets.TicketAssigneeRemovedNotification ToRest(
			this DomainTickets.TicketAssigneeRemovedNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketAssigneeRemovedNotification, RestTickets.TicketAssigneeRemovedNotification>();
			// The former assignee is passed through AsUserExtended after ToRest; the origin user
			// below is not.
			resource.OldAssignee = notification.OldAssignee.ToRest().AsUserExtended();
			resource.OriginUser = notification.OriginUser.ToRest();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
