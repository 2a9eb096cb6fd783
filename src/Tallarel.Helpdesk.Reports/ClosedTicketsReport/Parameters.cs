/*
 * Input for the closed-ticket builders. StartDate, EndDate and TimeZoneInfo drive the day, week
 * and month rows. The id arrays choose the assignee, category and department rows. Unassigned and
 * NoDepartments switch on the extra "unassigned" item.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using System;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class Parameters
	{
		#region Properties

		public bool AllAssignees { get; set; }

		public bool AllCategories { get; set; }

		public bool AllDepartments { get; set; }

		public bool AllPriorities { get; set; }

		public int[] AssigneeIds { get; set; }

		public Guid[] CategoryIds { get; set; }

		public int[] DepartmentIds { get; set; }

		public DateTime EndDate { get; set; }

		public bool NoDepartments { get; set; }

		public Guid[] PriorityIds { get; set; }

		public ReportType ReportType { get; set; }

		public DateTime StartDate { get; set; }

		public TimeZoneInfo TimeZoneInfo { get; set; }

		public bool Unassigned { get; set; }

		#endregion
	}
}
