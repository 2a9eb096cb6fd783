/*
 * Holds a ticket together with its closing event and its reaction event as one record.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketDTO
	{
		#region Properties

		public TicketEvent ClosedTicketEvent { get; set; }

		public TicketEvent ReactionEvent { get; set; }

		public Ticket Ticket { get; set; }

		#endregion
	}
}
