/*
 * Priority change event keeping the nullable old and new ids together with their names.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketPriorityChangedEvent : TicketEvent
	{
		public Guid? NewPriorityId { get; set; }

		public string NewPriorityName { get; set; }

		public Guid? OldPriorityId { get; set; }

		public string OldPriorityName { get; set; }
	}
}
