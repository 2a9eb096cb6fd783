/*
 * Converts a domain comment-added notification into its REST resource: the shared generic ToRest
 * builds it, then the comment author, content and ticket fields are copied on.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using DomainTickets = Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using RestTickets = Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
	public static class TicketCommentAddedNotificationPresenter
	{
		public static RestTickets.TicketCommentAddedNotification ToRest(
			this DomainTickets.TicketCommentAddedNotification notification)
		{
			var resource = notification.ToRest<DomainTickets.TicketCommentAddedNotification, RestTickets.TicketCommentAddedNotification>();

			// Internal comments get the author passed through AsUserExtended, other comments get
			// plain ToRest; a null author leaves CommentAuthor null in both branches.
			if (notification.IsInternal)
			{
				resource.CommentAuthor = notification.CommentAuthor?.ToRest().AsUserExtended();
			}
			else
			{
				resource.CommentAuthor = notification.CommentAuthor?.ToRest();
			}

			resource.CommentContent = notification.CommentContent;
			resource.TicketSubject = notification.TicketSubject;
			resource.TicketDisplayId = notification.TicketDisplayId;
			resource.TicketDeleted = notification.TicketDeleted;
			return resource;
		}
	}
}
