/*
 * Records, in UTC, when the current user last read a ticket, on the requester side, the assignee
 * side, or both.
 */
namespace Tallarel.Helpdesk.Application.Tickets
{
    using System;

    using Tallarel.Core.Domain;
    using Tallarel.Helpdesk.Tickets;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.nVision.Web.DomainCore.CoreModels;

    /// <inheritdoc />
    public class TicketMarkingAsReadService : ITicketMarkingAsReadService
    {
        private readonly IOriginContext _originContext;

        private readonly ITicketRepository _ticketRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketMarkingAsReadService"/> class.
        /// </summary>
        /// <param name="originContext">The origin context.</param>
        /// <param name="ticketRepository">The ticket repository.</param>
        public TicketMarkingAsReadService(IOriginContext originContext, ITicketRepository ticketRepository)
        {
            this._originContext = originContext;
            this._ticketRepository = ticketRepository;
        }

        /// <inheritdoc />
        public void MarkTicketAsRead(Guid ticketId)
        {
            // Only fields of the loaded ticket change; this method makes no save call of its own.
            var ticket = this._ticketRepository.Get(ticketId);
            // The null check keeps tickets without a requester from throwing; a user who is
            // neither requester nor assignee changes nothing.
            if (ticket.Requester != null &&
                this._originContext.CurrentUser().Id == ticket.Requester.Id)
                ticket.LastReadByRequester = DateTime.UtcNow;
            // This check is independent of the requester one, so a user who is both requester and
            // assignee gets both timestamps set.
            if (ticket.Assignee != null &&
                this._originContext.CurrentUser().Id == ticket.Assignee.Id)
                ticket.LastReadByAssignee = DateTime.UtcNow;
        }
    }
}
