/*
 * Converts a domain requester-changed notification into its REST resource: the shared generic
 * ToRest builds it, then the new and old requesters, origin user and ticket fields are copied on.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketRequesterUpdatedNotificationPresenter
	{
		public static RestTickets.TicketRequesterChangedNotification ToRest(
			this DomainTickets.TicketRequesterChangedNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketRequesterChangedNotification, RestTickets.TicketRequesterChangedNotification>();
			// All three users go through plain ToRest, with no null guard and no AsUserExtended.
			resource.NewRequester = notification.NewRequester.ToRest();
			resource.OldRequester = notification.OldRequester.ToRest();
			resource.OriginUser = notification.OriginUser.ToRest();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
