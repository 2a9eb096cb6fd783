/*
 * Converts a domain assignee-changed notification into its REST resource: the shared generic
 * ToRest builds the resource, then the users and ticket fields are copied onto it.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketAssigneeChangedNotificationPresenter
	{
		public static RestTickets.TicketAssigneeChangedNotification ToRest(
			this DomainTickets.TicketAssigneeChangedNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketAssigneeChangedNotification, RestTickets.TicketAssigneeChangedNotification>();
			// Any of these three users may be null; ?. then leaves that resource field null
			// instead of calling ToRest on it.
			resource.NewAssignee = notification.NewAssignee?.ToRest();
			resource.OldAssignee = notification.OldAssignee?.ToRest();
			resource.OriginUser = notification.OriginUser?.ToRest();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
