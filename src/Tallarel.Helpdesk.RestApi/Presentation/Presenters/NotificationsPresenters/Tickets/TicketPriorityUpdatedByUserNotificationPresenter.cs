/*
 * Presents a domain priority-changed-by-user notification as its REST resource. The resource comes
 * from the ToTicketRest helper rather than the generic ToRest. The old and new priorities, taken
 * from the notification's TicketEvent, are each converted by the injected priority presenter, and
 * the origin user is converted with ToRest.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public class TicketPriorityUpdatedByUserNotificationPresenter : IPresenter<DomainTickets.TicketPriorityChangedByUserNotification, RestTickets.TicketPriorityChangedByUserNotification>
	{
		/// <summary>
		/// Converts domain priorities to REST priorities; it is called twice per notification, once
		/// for each priority.
		/// </summary>
		private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> _priorityPresenter;

		public TicketPriorityUpdatedByUserNotificationPresenter(
			IPresenter<Tallarel.Helpdesk.DomainModel.Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter)
		{
			_priorityPresenter = priorityPresenter;
		}

		public RestTickets.TicketPriorityChangedByUserNotification Present(
			DomainTickets.TicketPriorityChangedByUserNotification notification)
		{
			var resource = notification.ToTicketRest<RestTickets.TicketPriorityChangedByUserNotification>();
			resource.NewPriority = _priorityPresenter.Present(notification.TicketEvent.NewPriority);
			resource.OldPriority = _priorityPresenter.Present(notification.TicketEvent.OldPriority);
			resource.OriginUser = notification.OriginUser.ToRest();
			return resource;
		}
	}
}
