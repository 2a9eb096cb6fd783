/*
 * Assignment rule for one integer user id with an active flag. Categories and departments are
 * string sequences, each paired with its own condition string whose allowed values are not fixed
 * by this type.
 */
using System.Collections;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class TicketAssignment
	{
		public string Id { get; set; }
		public int UserId { get; set; }
		public bool IsActive { get; set; }
		public string AssignmentCategoryCondition { get; set; }
		public string AssignmentDepartmentCondition { get; set; }
        public IEnumerable<string> Categories { get; set; }
        public IEnumerable<string> Departments { get; set; }
    }
}
