/*
 * Holds the parameter shapes for four report kinds and the Report resource itself. Current and
 * closed ticket reports share filters over assignees, categories, departments and priorities, and
 * the closed variant adds a StartDate to EndDate range. Metric overrun and activity reports filter
 * by users over a date range. Report keeps its parameters and result as strings, alongside status
 * and type enums.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    /// <summary>
    /// Each All* flag is paired with a matching array, while Unassigned and NoDepartments are
    /// separate flags with no array of their own.
    /// </summary>
    public class CurrentTicketReportParameters
    {
        public bool AllAssignees { get; set; }

        public bool AllCategories { get; set; }

        public bool AllDepartments { get; set; }

        public bool AllPriorities { get; set; }

        public UserExtended[] Assignees { get; set; }

        public Categories.Category[] Categories { get; set; }

        public Department[] Departments { get; set; }

        public bool NoDepartments { get; set; }

        public Priorities.Priority[] Priorities { get; set; }

        public string ReportType { get; set; }

        public bool Unassigned { get; set; }
    }

    public class ClosedTicketReportParameters
    {
        public bool AllAssignees { get; set; }

        public bool AllCategories { get; set; }

        public bool AllDepartments { get; set; }

        public bool AllPriorities { get; set; }

        public UserExtended[] Assignees { get; set; }

        public Categories.Category[] Categories { get; set; }

        public Department[] Departments { get; set; }

        public DateTime EndDate { get; set; }

        public bool NoDepartments { get; set; }

        public Priorities.Priority[] Priorities { get; set; }

        public string ReportType { get; set; }

        public DateTime StartDate { get; set; }

        public bool Unassigned { get; set; }
    }

    /// <summary>
    /// Targets one SLA Metric over a date range, filtered by chosen assignees or all of them, with
    /// Unassigned as its own flag.
    /// </summary>
    public class MetricOverRunParameters
    {
        public bool AllAssignees { get; set; }

        public UserExtended[] Assignees { get; set; }

        public DateTime EndDate { get; set; }

        public ServiceLevelAgreements.Metric Metric { get; set; }

        public string ReportType { get; set; }

        public DateTime StartDate { get; set; }

        public bool Unassigned { get; set; }
    }

    public class ActivityReportParameters
    {
        public bool AllUsers { get; set; }

        public DateTime EndDate { get; set; }

        public string ReportType { get; set; }

        public DateTime StartDate { get; set; }

        public UserExtended[] Users { get; set; }
    }

    /// <summary>
    /// Parameters and Result are plain strings, so any structured content must be serialized into
    /// them. FinishDate is nullable yet [Required], so validation fails while it is null.
    /// </summary>
    public class Report
    {
        [Required]
        public DateTime? FinishDate { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public string Parameters { get; set; }

        [Required]
        public ReportStatus ReportStatus { get; set; }

        [Required]
        public ReportType ReportType { get; set; }

        [Required]
        public string Result { get; set; }
    }
}
