/*
 * Tells whether a ticket changed since the current user last read it, comparing the read timestamp
 * for that user's side of the ticket against the last-update time that applies to their role.
 */
namespace Tallarel.Helpdesk.Application.Tickets
{
    using System;

    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.nVision.Web.DomainCore.CoreModels;

    /// <inheritdoc />
    public class TicketUpdatedSinceLastReadService : ITicketUpdatedSinceLastReadService
    {
        private readonly IOriginContext _originContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketUpdatedSinceLastReadService"/> class.
        /// </summary>
        /// <param name="originContext"><inheritdoc cref="IOriginContext"/></param>
        public TicketUpdatedSinceLastReadService(IOriginContext originContext)
        {
            this._originContext = originContext;
        }

        /// <inheritdoc />
        public bool UpdatedSinceLastRead(Ticket ticket)
        {
            DateTime lastUpdate = this.LastUpdate(ticket);
            // The requester check comes first, so a user who is both requester and assignee is
            // judged only by LastReadByRequester.
            if (ticket.Requester != null &&
                this._originContext.CurrentUser().Id == ticket.Requester.Id)
            {
                // A ticket never read by this side counts as updated.
                if (!ticket.LastReadByRequester.HasValue)
                    return true;
                // Strict comparison: a read at 10:05 with the last update at 10:05 gives false,
                // and an update at 10:06 gives true.
                return ticket.LastReadByRequester.Value < lastUpdate;
            }

            if (ticket.Assignee != null && this._originContext.CurrentUser().Id == ticket.Assignee.Id)
            {
                if (!ticket.LastReadByAssignee.HasValue)
                    return true;
                return ticket.LastReadByAssignee.Value < lastUpdate;
            }
            // Users who are neither requester nor assignee never see the ticket as updated.
            return false;
        }

        private DateTime LastUpdate(Ticket ticket)
        {
            if (this._originContext.CurrentUser().UserRoleHd == UserRoleHd.EndUser)
                return ticket.LastUpdateDateForEndUser;
            return ticket.LastUpdateDate;
        }
    }
}
