/*
 * Adds a comment to a ticket through the comment service, then marks that ticket read and returns
 * the same comment event it was given.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets.Comments;

namespace Tallarel.Helpdesk.Application.Tickets
{
	public class TicketCommentAddingService : ITicketCommentAddingService
	{
		private readonly ITicketCommentService _ticketCommentService;
		private readonly ITicketMarkingAsReadService _ticketMarkingAsReadService;

		public TicketCommentAddingService(ITicketCommentService ticketCommentService, ITicketMarkingAsReadService ticketMarkingAsReadService)
		{
			_ticketCommentService = ticketCommentService;
			_ticketMarkingAsReadService = ticketMarkingAsReadService;
		}

		public TicketCommentAddedEvent AddTicketComment(
			TicketCommentAddedEvent comment,
			Ticket ticket)
		{
			// Marking read comes after the comment is added, so a failure in AddComment leaves the
			// read state untouched.
			_ticketCommentService.AddComment(ticket, comment);
			_ticketMarkingAsReadService.MarkTicketAsRead(ticket.Id);
			return comment;
		}
	}
}
