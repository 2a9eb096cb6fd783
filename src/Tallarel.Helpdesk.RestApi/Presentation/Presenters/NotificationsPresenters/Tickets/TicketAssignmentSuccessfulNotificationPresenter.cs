/*
 * Converts a domain assignment-successful notification into its REST resource: the shared generic
 * ToRest builds it, then the assignee and ticket fields are copied on, and no origin user is set.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketAssignmentSuccessfulNotificationPresenter
	{
		public static RestTickets.TicketAssignmentSuccessfulNotification ToRest(
			this DomainTickets.TicketAssignmentSuccessfulNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketAssignmentSuccessfulNotification, RestTickets.TicketAssignmentSuccessfulNotification>();
			// The assignee is turned into a REST user and then passed through AsUserExtended, with
			// no null guard.
			resource.Assignee = notification.Assignee.ToRest().AsUserExtended();
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
