/*
 * Shared base for the ticket events: its own id, creation time, origin, a type string, and the
 * ticket's string id, display id and subject.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
	public class TicketEvent
	{
		public string Id { get; set; }
		public DateTime CreationDate { get; set; }
		public Origin Origin { get; set; }
		public string TicketId { get; set; }
		public int TicketDisplayId { get; set; }
        public string Type { get; set; }

        public string TicketSubject { get; set; }
    }
}
