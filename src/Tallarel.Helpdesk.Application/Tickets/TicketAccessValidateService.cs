/*
 * Decides whether a user may see a given ticket by reusing the visibility filter that limits
 * ticket lists, rather than a separate permission check.
 */
namespace Tallarel.Helpdesk.Application.Tickets
{
    using System;
    using System.Linq;

    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.Tickets;
    using Tallarel.Helpdesk.TicketVisibilityConditions;
    using Tallarel.nVision.Web.DomainCore;

    /// <inheritdoc/>
    public class TicketAccessValidateService : ITicketAccessValidateService
    {
        private readonly ITicketRepository _ticketRepository;

        private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketAccessValidateService"/> class.
        /// </summary>
        /// <param name="ticketRepository"> Ticket repository.</param>
        /// <param name="ticketVisibilityLimitationFilterBuilder"> Ticket visibility limitation filter builder.</param>
        public TicketAccessValidateService(
            ITicketRepository ticketRepository,
            ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder)
        {
            this._ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
            this._ticketRepository = ticketRepository;
        }

        /// <inheritdoc/>
        public bool HasAgentAccessToTicket(Guid ticketId, User user)
        {
            // The filter is built from the user passed in, so the answer holds for that user, not
            // necessarily the current one.
            IFilter<Ticket> filter = this._ticketVisibilityLimitationFilterBuilder.BuildFilter(user);
            // The id check runs after the visibility filter, so a ticket that does not exist and
            // one the user cannot see both yield false.
            return this._ticketRepository.GetAll().Where(filter.Filter).Where(x => x.Id == ticketId).Any();
        }
    }
}
