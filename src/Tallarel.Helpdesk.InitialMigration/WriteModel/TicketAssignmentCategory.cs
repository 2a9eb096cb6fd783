/*
 * Join row linking one assignment rule to one category by Guid.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketAssignmentCategory
	{
		public Guid Category_Id { get; set; }

		public Guid TicketAssignment_Id { get; set; }
	}
}
