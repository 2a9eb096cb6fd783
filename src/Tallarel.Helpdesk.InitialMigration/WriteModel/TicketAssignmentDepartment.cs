/*
 * Join row linking an assignment rule to a department's string id.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketAssignmentDepartment
	{
		public string Department_Id { get; set; }

		public Guid TicketAssignment_Id { get; set; }
	}
}
