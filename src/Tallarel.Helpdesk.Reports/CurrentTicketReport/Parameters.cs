/*
 * Carries the filter choices for a current-ticket report, where each dimension has an "all" flag
 * next to an array of selected ids.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
   public class Parameters
   {
      public bool AllAssignees { get; set; }
      public bool AllCategories { get; set; }
      public bool AllDepartments { get; set; }
      public bool AllPriorities { get; set; }
      public int[] AssigneeIds { get; set; }
      public Guid[] CategoryIds { get; set; }
      public int[] DepartmentIds { get; set; }
      public bool NoDepartments { get; set; }
      /// <summary>
      /// The priority builder keeps only priorities whose Id is in this array. Like the other
      /// arrays, it is null unless it is assigned.
      /// </summary>
      public Guid[] PriorityIds { get; set; }
      public ReportType ReportType { get; set; }
      public bool Unassigned { get; set; }
   }
}
