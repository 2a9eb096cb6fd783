/*
 * Presents a domain assignment-failed notification as its REST resource by extending the shared
 * ANotificationPresenter base: the base builds the resource, and only the ticket subject, display
 * id and deleted flag are added.
 */
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public class TicketAssignmentFailedNotificationPresenter : ANotificationPresenter<DomainTickets.TicketAssignmentFailedNotification, RestTickets.TicketAssignmentFailedNotification>
	{
		public override RestTickets.TicketAssignmentFailedNotification Present(
			DomainTickets.TicketAssignmentFailedNotification notification)
		{
			// base.Present creates the resource these lines fill.
			var presentable = base.Present(notification);
			presentable.TicketSubject = notification.TicketSubject;
			presentable.TicketDisplayId = notification.TicketDisplayId;
			presentable.TicketDeleted = notification.TicketDeleted;
			return presentable;
		}
	}
}
