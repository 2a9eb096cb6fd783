/*
 * Assignment rule for one user, with category and department condition enums, an active flag and a
 * creation date; join rows refer back to it by TicketAssignment_Id.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketAssignment
	{
		public AssignmentCategoryEnum AssignmentCategoryCondition { get; set; }
		public AssignmentDepartmentEnum AssignmentDepartmentCondition { get; set; }
		public DateTime CreationDate { get; set; }
		public Guid Id { get; set; }
		public bool IsActive { get; set; }
		public int UserId { get; set; }
	}
}
