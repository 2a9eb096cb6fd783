/*
 * Email record tied to a ticket event by Guid, with an integer addressee, a message id and a
 * creation time.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class EmailStamp
	{
		public int Addressee { get; set; }

		public DateTime CreationTime { get; set; }

		public Guid Id { get; set; }

		public string MessageId { get; set; }

		public Guid TicketEvent { get; set; }
	}
}
