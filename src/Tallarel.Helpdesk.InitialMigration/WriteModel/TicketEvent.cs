/*
 * Base for every ticket event: a Guid id, the owning ticket, the event type, the acting user id, a
 * date, and whether the event updates the end-user date.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketEvent
	{
		public bool AffectsLastUpdateDateForEndUser { get; set; }

		public DateTime CreationDate { get; set; }

		public Guid Id { get; set; }

		public Guid TicketId { get; set; }

		public TicketEventType Type { get; set; }

		public int UserId { get; set; }
	}
}
