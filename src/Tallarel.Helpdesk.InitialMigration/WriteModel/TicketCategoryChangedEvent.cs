/*
 * Category change event keeping the nullable old and new ids together with their names.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketCategoryChangedEvent : TicketEvent
	{
		public Guid? NewCategoryId { get; set; }

		public string NewCategoryName { get; set; }

		public Guid? OldCategoryId { get; set; }

		public string OldCategoryName { get; set; }
	}
}
