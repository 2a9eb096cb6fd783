/*
 * Adds a batch of ticket comments one at a time through the single-comment service and reports
 * which ones failed instead of stopping at the first failure. Each comment carries its own ticket,
 * and any exception raised for one comment becomes an error entry keyed by that ticket's id while
 * the loop moves on.
 */
namespace Tallarel.Helpdesk.Application.Tickets
{
    using System;
    using System.Collections.Generic;

    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.RestModels.Resources.Tickets;
    using Tallarel.nVision.Web.Exceptions;

    /// <inheritdoc />
    public class MultipleTicketCommentAddingService : IMultipleTicketCommentAddingService
    {
        private readonly ITicketCommentAddingService _ticketCommentAddingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultipleTicketCommentAddingService"/> class.
        /// </summary>
        /// <param name="ticketCommentAddingService">The ticket comment adding service.</param>
        public MultipleTicketCommentAddingService(ITicketCommentAddingService ticketCommentAddingService)
        {
            this._ticketCommentAddingService = ticketCommentAddingService;
        }

        /// <inheritdoc/>
        public IEnumerable<TicketGroupProcessingErrors> AddTicketCommentsWithPresent(
            IEnumerable<TicketCommentAddedEvent> comments)
        {
            // One entry per failed comment; an empty list is returned when every comment is added.
            var errors = new List<TicketGroupProcessingErrors>();

            foreach (var comment in comments)
            {
                try
                {
                    this._ticketCommentAddingService.AddTicketComment(
                        comment,
                        comment.Ticket);
                }
                catch (Exception e)
                {
                    // GetBaseException reaches the innermost exception, and splitting at the
                    // backtick drops a generic arity suffix, so a NotFoundException`1 is reported
                    // as just NotFoundException.
                    errors.Add(new TicketGroupProcessingErrors
                    {
                        TicketId = comment.Ticket.Id.ToString(),
                        ErrorType = e.GetBaseException().GetType().Name.Split('`')[0]
                    });
                    continue;
                }
            }

            return errors;
        }
    }
}
