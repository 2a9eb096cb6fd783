/*
 * Marks a ticket assignment as the origin of current work by writing a ticket-assignment origin
 * into the origin context supplied at construction.
 */
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.TicketAssignments
{
    public class TicketAssignmentContextProvider
    {
        private readonly IOriginContext _originContext;

        public TicketAssignmentContextProvider(IOriginContext originContext) => _originContext = originContext;

        /// <summary>
        /// Each call builds a fresh origin object and assigns it, rather than changing the existing
        /// origin.
        /// </summary>
        public void SetOriginContext(DomainModel.TicketAssignments.TicketAssignment ticketAssignment) =>
            _originContext.Origin = new DomainModel.Origin(DomainModel.OriginType.TicketAssignment) { TicketAssignment = ticketAssignment };
    }
}
