/*
 * Converts a domain subject-changed-by-user notification into its REST resource, built by the
 * ToTicketRest helper, then copies the old and new subject from TicketEvent and converts the
 * origin user.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketSubjectUpdatedByUserNotificationPresenter
	{
		public static RestTickets.TicketSubjectChangedByUserNotification ToRest(
			this DomainTickets.TicketSubjectChangedByUserNotification notification)
		{
			var resource = notification.ToTicketRest<RestTickets.TicketSubjectChangedByUserNotification>();
			resource.NewSubject = notification.TicketEvent.NewSubject;
			resource.OldSubject = notification.TicketEvent.OldSubject;
			// The origin user gets plain ToRest, without AsUserExtended.
			resource.OriginUser = notification.OriginUser.ToRest();
			return resource;
		}
	}
}
