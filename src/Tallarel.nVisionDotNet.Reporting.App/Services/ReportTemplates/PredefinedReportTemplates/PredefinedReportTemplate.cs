/*
 * Defines a fixed catalogue of predefined report templates as static instances of an immutable
 * record. Each instance pairs a lookup key (Url) with a display name, a description, a target
 * folder, an optional licensed module and, for a few subreports, extra folders. The static list
 * All gathers the instances, and the three lookup methods read only from that list. Of finds one
 * template by a case-insensitive Url match, GetByUrls filters the list by a set of keys, and
 * HasAccess uses Of to decide whether a module set may use a template. Static initialisers run in
 * declaration order, so All must stay below every instance it names.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;

/// <summary>
/// Positional record, so Url, Name, Description, Folder, Module and PreviousFolders become
/// init-only properties, and record equality compares them member by member. A null Module marks a
/// template that HasAccess admits for any module set. PreviousFolders defaults to null and is
/// supplied only by the four logo and footer subreports below. Instances built elsewhere, or
/// derived through a with expression, are not in All, so Of, GetByUrls and HasAccess never see
/// them.
/// </summary>
public sealed record PredefinedReportTemplate(
    string Url,
    string Name,
    string Description,
    PredefinedReportTemplateFolder Folder,
    NVisionModules? Module,
    PredefinedReportTemplateFolder[]? PreviousFolders = null)
{
    #region Other subreports

    /// <summary>
    /// One of two entries in the Headers folder. Its null Module makes HasAccess return true for it
    /// whatever modules are passed, and PreviousFolders records OtherSubReports alongside the
    /// current Headers folder.
    /// </summary>
    public static readonly PredefinedReportTemplate SubReportLogoLandscape = new PredefinedReportTemplate(
        Url: "SubReportLogoLandscape",
        Name: "Report logo (A4 in landscape orientation)",
        Description: "Common logo for predefined reports. A4 format in landscape orientation.",
        Folder: PredefinedReportTemplateFolder.Headers,
        Module: null,
        PreviousFolders: [PredefinedReportTemplateFolder.OtherSubReports]);

    /// <summary>
    /// Portrait counterpart of the logo above, with the same folder, the same null Module and its
    /// own one-element PreviousFolders array. Of("subreportlogo") resolves to it because case is
    /// ignored, but it never matches "SubReportLogoLandscape" because whole strings are compared,
    /// not prefixes.
    /// </summary>
    public static readonly PredefinedReportTemplate SubReportLogo = new PredefinedReportTemplate(
        Url: "SubReportLogo",
        Name: "Report logo (A4 in portrait orientation)",
        Description: "Common logo for predefined reports. A4 format in portrait orientation.",
        Folder: PredefinedReportTemplateFolder.Headers,
        Module: null,
        PreviousFolders: [PredefinedReportTemplateFolder.OtherSubReports]);

    /// <summary>
    /// Landscape page footer filed under Footers. Being module-free, it passes HasAccess for any
    /// licence set, and like the headers it lists OtherSubReports in PreviousFolders.
    /// </summary>
    public static readonly PredefinedReportTemplate SubReportPageFooterA4Landscape = new PredefinedReportTemplate(
        Url: "SubReportPageFooterA4Landscape",
        Name: "Report page footer (A4 in landscape orientation)",
        Description: "Common page footer for predefined reports. A4 format in landscape orientation.",
        Folder: PredefinedReportTemplateFolder.Footers,
        Module: null,
        PreviousFolders: [PredefinedReportTemplateFolder.OtherSubReports]);

    /// <summary>
    /// Last of the four subreports that carry PreviousFolders. All other templates leave the
    /// parameter at its null default, so any reader of PreviousFolders has to expect null for them.
    /// </summary>
    public static readonly PredefinedReportTemplate SubReportPageFooterA4 = new PredefinedReportTemplate(
        Url: "SubReportPageFooterA4",
        Name: "Report page footer (A4 in portrait orientation)",
        Description: "Common page footer for predefined reports. A4 format in portrait orientation.",
        Folder: PredefinedReportTemplateFolder.Footers,
        Module: null,
        PreviousFolders: [PredefinedReportTemplateFolder.OtherSubReports]);

    #endregion
    
    #region Helpdesk - Closed tickets

    /// <summary>
    /// First of seven templates sharing Folder HelpdeskClosedTickets. HasAccess grants it only when
    /// HasAnyFlag accepts the caller's modules against NVisionModules.Helpdesk.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByDays = new PredefinedReportTemplate(
        Url: "ClosedTicketsByDays",
        Name: "Closed tickets by days",
        Description: "The report displays the ticket processing details in a range of days.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Weekly variant in the same folder. Of("CLOSEDTICKETSBYWEEKS") finds it because
    /// OrdinalIgnoreCase compares character by character, independent of the current culture.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByWeeks = new PredefinedReportTemplate(
        Url: "ClosedTicketsByWeeks",
        Name: "Closed tickets by weeks",
        Description: "The report displays the ticket processing details in a range of weeks.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Monthly variant. A key with a trailing space, such as "ClosedTicketsByMonths ", differs in
    /// length from this Url, so Of returns null for it.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByMonths = new PredefinedReportTemplate(
        Url: "ClosedTicketsByMonths",
        Name: "Closed tickets by months",
        Description: "The report displays the ticket processing details in a range of months.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Per-assignee breakdown of closed tickets, gated by the Helpdesk module through HasAccess
    /// like every entry in this region.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByAssignees = new PredefinedReportTemplate(
        Url: "ClosedTicketsByAssignees",
        Name: "Closed tickets by assignees",
        Description: "The report displays the ticket processing details by each individual technical support employee.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Priority breakdown. The Name text is for display only: Of, GetByUrls and HasAccess all
    /// compare against Url, so passing "Closed tickets by priorities" finds nothing.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByPriorities = new PredefinedReportTemplate(
        Url: "ClosedTicketsByPriorities",
        Name: "Closed tickets by priorities",
        Description: "The report displays the processing details for tickets of specific priorities.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Category breakdown in HelpdeskClosedTickets. Its position in All, right after the priority
    /// entry, fixes where it appears in GetByUrls results, which keep All's order rather than the
    /// caller's.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByCategories = new PredefinedReportTemplate(
        Url: "ClosedTicketsByCategories",
        Name: "Closed tickets by categories",
        Description: "The report displays the processing details for tickets of specific categories.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Seventh and last template in HelpdeskClosedTickets. The next region switches to Folder
    /// HelpdeskActivity while keeping the same Helpdesk module gate.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsByDepartments = new PredefinedReportTemplate(
        Url: "ClosedTicketsByDepartments",
        Name: "Closed tickets by departments",
        Description: "The report displays the ticket processing details in specific departments.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTickets,
        Module: NVisionModules.Helpdesk);

    #endregion

    #region Helpdesk - Activity

    /// <summary>
    /// First of six templates filed under HelpdeskActivity. The region headings only group the
    /// source; placement comes from the Folder value alone.
    /// </summary>
    public static readonly PredefinedReportTemplate TicketsResponseTimeByDays = new PredefinedReportTemplate(
        Url: "TicketsResponseTimeByDays",
        Name: "Response time by days",
        Description: "The report displays the statistics related to the response time for tickets in relation to days, within which the first response of the technical support employee was made in a specified period.",
        Folder: PredefinedReportTemplateFolder.HelpdeskActivity,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Weekly response-time template. Its Url starts with "Tickets" rather than "ClosedTickets", so
    /// a caller building keys from a prefix must use the exact string here.
    /// </summary>
    public static readonly PredefinedReportTemplate TicketsResponseTimeByWeeks = new PredefinedReportTemplate(
        Url: "TicketsResponseTimeByWeeks",
        Name: "Response time by weeks",
        Description: "The report displays the statistics related to response time for tickets in relation to weeks, within which the first response of the technical support employee was made in a specified period.",
        Folder: PredefinedReportTemplateFolder.HelpdeskActivity,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Monthly response-time template. Of returns this instance by reference, so repeated lookups
    /// of the same Url yield the same object.
    /// </summary>
    public static readonly PredefinedReportTemplate TicketsResponseTimeByMonths = new PredefinedReportTemplate(
        Url: "TicketsResponseTimeByMonths",
        Name: "Response time by months",
        Description: "The report displays the statistics related to the response time for tickets in relation to months, within which the first response of the technical support employee was made in a specified period.",
        Folder: PredefinedReportTemplateFolder.HelpdeskActivity,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Summary of event counts in HelpdeskActivity, requiring the Helpdesk module in HasAccess.
    /// </summary>
    public static readonly PredefinedReportTemplate TicketsSummaryNumberOfEvents = new PredefinedReportTemplate(
        Url: "TicketsSummaryNumberOfEvents",
        Name: "Summary of number of events",
        Description: "The report displays the numerical event statistics in the form of summary.",
        Folder: PredefinedReportTemplateFolder.HelpdeskActivity,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// User activity statistics, filed under HelpdeskActivity despite the user-oriented name,
    /// because Folder decides grouping and Module decides access.
    /// </summary>
    public static readonly PredefinedReportTemplate TicketsUserActivityInTickets = new PredefinedReportTemplate(
        Url: "TicketsUserActivityInTickets",
        Name: "User activity in tickets",
        Description: "The report displays the numerical user activity statistics for the specified period.",
        Folder: PredefinedReportTemplateFolder.HelpdeskActivity,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Last HelpdeskActivity entry. Like its neighbours, it is admitted by HasAccess only if
    /// HasAnyFlag accepts the Helpdesk module.
    /// </summary>
    public static readonly PredefinedReportTemplate TicketsFirstResponseTimeByUsers = new PredefinedReportTemplate(
        Url: "TicketsFirstResponseTimeByUsers",
        Name: "First response time by users",
        Description: "The report displays a comparison of the response times of individual technical support employees for tickets, within which the first response was made in the specified period.",
        Folder: PredefinedReportTemplateFolder.HelpdeskActivity,
        Module: NVisionModules.Helpdesk);

    #endregion
    
    #region Helpdesk - Unclosed tickets

    /// <summary>
    /// Opens the five-entry HelpdeskUnclosedTickets folder. Its Url ends in "Summary", unlike the
    /// "By..." keys that follow.
    /// </summary>
    public static readonly PredefinedReportTemplate UnclosedTicketsSummary = new PredefinedReportTemplate(
        Url: "UnclosedTicketsSummary",
        Name: "Summary of unclosed tickets",
        Description: "The report displays the properties of all currently unclosed tickets. It allows the assessment of their progress status and how long they remain without solution.",
        Folder: PredefinedReportTemplateFolder.HelpdeskUnclosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Per-assignee workload for unclosed tickets. Its Url differs from ClosedTicketsByAssignees
    /// only in the "Un" prefix; case-insensitive matching does not merge the two because the
    /// lengths differ.
    /// </summary>
    public static readonly PredefinedReportTemplate UnclosedTicketsByAssignees = new PredefinedReportTemplate(
        Url: "UnclosedTicketsByAssignees",
        Name: "Unclosed tickets by assignees",
        Description: "The report displays the current workload of the technical support employees within the system.",
        Folder: PredefinedReportTemplateFolder.HelpdeskUnclosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Priority view of unclosed tickets in the same folder and under the same Helpdesk gate.
    /// </summary>
    public static readonly PredefinedReportTemplate UnclosedTicketsByPriorities = new PredefinedReportTemplate(
        Url: "UnclosedTicketsByPriorities",
        Name: "Unclosed tickets by priorities",
        Description: "The report displays the current number and status of unsolved tickets of specific priority.",
        Folder: PredefinedReportTemplateFolder.HelpdeskUnclosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Category view of unclosed tickets. GetByUrls(["UnclosedTicketsByCategories"]) returns a
    /// one-item list holding exactly this instance.
    /// </summary>
    public static readonly PredefinedReportTemplate UnclosedTicketsByCategories = new PredefinedReportTemplate(
        Url: "UnclosedTicketsByCategories",
        Name: "Unclosed tickets by categories",
        Description: "The report displays the current number and status of unsolved tickets in specific category.",
        Folder: PredefinedReportTemplateFolder.HelpdeskUnclosedTickets,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Department view and last of the HelpdeskUnclosedTickets entries.
    /// </summary>
    public static readonly PredefinedReportTemplate UnclosedTicketsByDepartments = new PredefinedReportTemplate(
        Url: "UnclosedTicketsByDepartments",
        Name: "Unclosed tickets by departments",
        Description: "The report displays the current number and status of unsolved tickets in specific department.",
        Folder: PredefinedReportTemplateFolder.HelpdeskUnclosedTickets,
        Module: NVisionModules.Helpdesk);

    #endregion
    
    #region Helpdesk - Closed tickets under SLA

    /// <summary>
    /// Opens the six-entry HelpdeskClosedTicketsUnderSla folder. Because Of compares whole strings,
    /// "ClosedTicketsUnderSla" alone matches none of these keys.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsUnderSlaSummary = new PredefinedReportTemplate(
        Url: "ClosedTicketsUnderSlaSummary",
        Name: "Summary of closed tickets under SLA",
        Description: "The report displays the statistics of the closed tickets under SLA in the form of a summary.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTicketsUnderSla,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Day-grouped SLA closures. This Url and ClosedTicketsByDays both begin with "ClosedTickets"
    /// but are distinct keys.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsUnderSlaByDays = new PredefinedReportTemplate(
        Url: "ClosedTicketsUnderSlaByDays",
        Name: "Closed tickets under SLA by days",
        Description: "The report displays the statistics of the closed tickets under SLA grouped by days.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTicketsUnderSla,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Week-grouped SLA closures, gated on the Helpdesk module.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsUnderSlaByWeeks = new PredefinedReportTemplate(
        Url: "ClosedTicketsUnderSlaByWeeks",
        Name: "Closed tickets under SLA by weeks",
        Description: "The report displays the statistics of the closed tickets under SLA grouped by weeks.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTicketsUnderSla,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Month-grouped SLA closures in HelpdeskClosedTicketsUnderSla.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsUnderSlaByMonths = new PredefinedReportTemplate(
        Url: "ClosedTicketsUnderSlaByMonths",
        Name: "Closed tickets under SLA by months",
        Description: "The report displays the statistics of the closed tickets under SLA grouped by months.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTicketsUnderSla,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Assignee-grouped SLA closures. There is no priority or category variant in this folder,
    /// unlike the plain closed-ticket group.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsUnderSlaByAssignees = new PredefinedReportTemplate(
        Url: "ClosedTicketsUnderSlaByAssignees",
        Name: "Closed tickets under SLA by assignees",
        Description: "The report displays the statistics of the closed tickets under SLA grouped by assignees.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTicketsUnderSla,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Department-grouped SLA closures and last entry of the folder.
    /// </summary>
    public static readonly PredefinedReportTemplate ClosedTicketsUnderSlaByDepartments = new PredefinedReportTemplate(
        Url: "ClosedTicketsUnderSlaByDepartments",
        Name: "Closed tickets under SLA by departments",
        Description: "The report displays the statistics of the closed tickets under SLA grouped by departments.",
        Folder: PredefinedReportTemplateFolder.HelpdeskClosedTicketsUnderSla,
        Module: NVisionModules.Helpdesk);

    #endregion
    
    #region Helpdesk - SLA metric course

    /// <summary>
    /// Opens the six-entry HelpdeskSlaMetricCourse folder, which follows the same Summary, Days,
    /// Weeks, Months, Assignees, Departments pattern as the SLA closures above.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaMetricCourseSummary = new PredefinedReportTemplate(
        Url: "SlaMetricCourseSummary",
        Name: "Summary of SLA metric course",
        Description: "The report displays the events that occurred during the SLA metric course in the form of a summary.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaMetricCourse,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Day-grouped metric course. Of("slametriccoursebydays") resolves here because case is
    /// ignored.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaMetricCourseByDays = new PredefinedReportTemplate(
        Url: "SlaMetricCourseByDays",
        Name: "SLA metric course by days",
        Description: "The report displays the events that occurred during the SLA metric course grouped by days.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaMetricCourse,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Week-grouped metric course under the Helpdesk module gate.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaMetricCourseByWeeks = new PredefinedReportTemplate(
        Url: "SlaMetricCourseByWeeks",
        Name: "SLA metric course by weeks",
        Description: "The report displays the events that occurred during the SLA metric course grouped by weeks.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaMetricCourse,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Month-grouped metric course in HelpdeskSlaMetricCourse.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaMetricCourseByMonths = new PredefinedReportTemplate(
        Url: "SlaMetricCourseByMonths",
        Name: "SLA metric course by months",
        Description: "The report displays the events that occurred during the SLA metric course grouped by months.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaMetricCourse,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Assignee-grouped metric course; access again depends on HasAnyFlag with
    /// NVisionModules.Helpdesk.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaMetricCourseByAssignees = new PredefinedReportTemplate(
        Url: "SlaMetricCourseByAssignees",
        Name: "SLA metric course by assignees",
        Description: "The report displays the events that occurred during the SLA metric course grouped by assignees.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaMetricCourse,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Department-grouped metric course and last of its folder.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaMetricCourseByDepartments = new PredefinedReportTemplate(
        Url: "SlaMetricCourseByDepartments",
        Name: "SLA metric course by departments",
        Description: "The report displays the events that occurred during the SLA metric course grouped by departments.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaMetricCourse,
        Module: NVisionModules.Helpdesk);

    #endregion
    
    #region Helpdesk - SLA violations

    /// <summary>
    /// One of two entries in HelpdeskSlaViolations, filtered by the date a violation happened.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaViolationsByViolationDate = new PredefinedReportTemplate(
        Url: "SlaViolationsByViolationDate",
        Name: "SLA violations by violation date",
        Description: "The report displays the tickets under the SLA that was violated during a specific period.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaViolations,
        Module: NVisionModules.Helpdesk);

    /// <summary>
    /// Second violations entry, keyed on closing date instead. Both share the Helpdesk gate, so
    /// HasAccess gives the same answer for them with the same modules.
    /// </summary>
    public static readonly PredefinedReportTemplate SlaViolationsByClosingDate = new PredefinedReportTemplate(
        Url: "SlaViolationsByClosingDate",
        Name: "SLA violations by closing date",
        Description: "The report displays the tickets that were closed during a specific period and which were under the SLA that was violated.",
        Folder: PredefinedReportTemplateFolder.HelpdeskSlaViolations,
        Module: NVisionModules.Helpdesk);

    #endregion
    
    #region Helpdesk - Tickets

    /// <summary>
    /// Only template in the HelpdeskTickets folder and the last one gated by the Helpdesk module.
    /// </summary>
    public static readonly PredefinedReportTemplate HelpdeskTicketDetails = new PredefinedReportTemplate(
        Url: "HelpdeskTicketDetails",
        Name: "Ticket details",
        Description: "The report displays detailed information about each ticket.",
        Folder: PredefinedReportTemplateFolder.HelpdeskTickets,
        Module: NVisionModules.Helpdesk);

    #endregion
    
    #region SmartTime - Productivity

    /// <summary>
    /// First of twelve templates that all use Folder SmartTime. The five SmartTime regions below
    /// are source grouping only, so they appear together in one folder.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeProductivityUser = new PredefinedReportTemplate(
        Url: "SmartTimeProductivityUser",
        Name: "Productivity by user",
        Description: "The report displays user productivity.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// User-group breakdown of productivity. Module SmartTime means HasAccess defers to HasAnyFlag
    /// with that value.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeProductivityUserGroup = new PredefinedReportTemplate(
        Url: "SmartTimeProductivityUserGroup",
        Name: "Productivity by user group",
        Description: "The report displays user productivity with a breakdown by user group.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// Subordinate breakdown. The Url says "UserSubordinates" while the Name says "by subordinate",
    /// and only the Url is used for lookup.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeProductivityUserSubordinates = new PredefinedReportTemplate(
        Url: "SmartTimeProductivityUserSubordinates",
        Name: "Productivity by subordinate",
        Description: "The report displays subordinates productivity with a breakdown by supervisor.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    #endregion
    
    #region SmartTime - Time in applications

    /// <summary>
    /// Application time per user, still in Folder SmartTime despite the new region heading.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeTimeInApplicationsUser = new PredefinedReportTemplate(
        Url: "SmartTimeTimeInApplicationsUser",
        Name: "Time in applications by user",
        Description: "The report displays application usage time with a breakdown by user.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// Application time per user group. Its Url differs from SmartTimeTimeInApplicationsUser only
    /// by the "Group" suffix, and exact matching keeps them apart.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeTimeInApplicationsUserGroup = new PredefinedReportTemplate(
        Url: "SmartTimeTimeInApplicationsUserGroup",
        Name: "Time in applications by user group",
        Description: "The report displays application usage time with a breakdown by user group.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// Application time by supervisor. The doubled "TimeTime" in the Url is part of the key and
    /// must be passed exactly, apart from case.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeTimeInApplicationsUserSubordinates = new PredefinedReportTemplate(
        Url: "SmartTimeTimeInApplicationsUserSubordinates",
        Name: "Time in applications by subordinates",
        Description: "The report displays application usage time with a breakdown by supervisor.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    #endregion
    
    #region SmartTime - Time in application categories

    /// <summary>
    /// Per-user time by application category. The Url uses "TimeByApplicationCategory" where the
    /// Name says "in application categories", so keys cannot be derived from names.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeTimeByApplicationCategoryUser = new PredefinedReportTemplate(
        Url: "SmartTimeTimeByApplicationCategoryUser",
        Name: "Time in application categories by user",
        Description: "The report displays application usage time by category with a breakdown by user.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// User-group variant of the category report, under the SmartTime gate.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeTimeByApplicationCategoryUserGroup = new PredefinedReportTemplate(
        Url: "SmartTimeTimeByApplicationCategoryUserGroup",
        Name: "Time in application categories by user group",
        Description: "The report displays application usage time by category with a breakdown by user group.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// Supervisor variant of the category report and last of its trio.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeTimeByApplicationCategoryUserSubordinates = new PredefinedReportTemplate(
        Url: "SmartTimeTimeByApplicationCategoryUserSubordinates",
        Name: "Time in application categories by subordinates",
        Description: "The report displays application usage time by category with a breakdown by supervisor.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    #endregion
    
    #region SmartTime - Applications

    /// <summary>
    /// Plain application usage report in Folder SmartTime. Of("smarttimeapplications") returns it
    /// and no longer Url that merely starts with the same text.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeApplications = new PredefinedReportTemplate(
        Url: "SmartTimeApplications",
        Name: "Applications",
        Description: "The report displays application usage time.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    /// <summary>
    /// Applications that are productivity exceptions, gated on SmartTime.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeApplicationsProductivityExceptions = new PredefinedReportTemplate(
        Url: "SmartTimeApplicationsProductivityExceptions",
        Name: "Productivity exceptions for applications",
        Description: "The report displays applications that are productivity exceptions in user groups.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    #endregion
    
    #region SmartTime - User activity

    /// <summary>
    /// Twelfth and last SmartTime entry. The following Inventory entries switch both Folder and
    /// Module.
    /// </summary>
    public static readonly PredefinedReportTemplate SmartTimeUserActivityChartOverTime = new PredefinedReportTemplate(
        Url: "SmartTimeUserActivityChartOverTime",
        Name: "User activity chart over time",
        Description: "The report displays a chart of user activity in a specified period.",
        Folder: PredefinedReportTemplateFolder.SmartTime,
        Module: NVisionModules.SmartTime);

    #endregion

    #region Inventory - Hardware

    /// <summary>
    /// One of two entries in InventoryHardware. HasAccess requires HasAnyFlag to accept
    /// NVisionModules.Inventory.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryHardwareConfiguration = new PredefinedReportTemplate(
        Url: "InventoryHardwareConfiguration",
        Name: "Hardware configuration",
        Description: "The report displays a detailed overview of the system hardware configuration.",
        Folder: PredefinedReportTemplateFolder.InventoryHardware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Hardware change history, the second InventoryHardware entry.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryChangesInHardwareConfiguration = new PredefinedReportTemplate(
        Url: "InventoryChangesInHardwareConfiguration",
        Name: "Changes in hardware configuration",
        Description: "The report displays any changes in the system hardware configuration in a specified period.",
        Folder: PredefinedReportTemplateFolder.InventoryHardware,
        Module: NVisionModules.Inventory);

    #endregion
    
    #region Inventory - Software

    /// <summary>
    /// First of nine templates in InventorySoftware.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryChangesInInstalledApplications = new PredefinedReportTemplate(
        Url: "InventoryChangesInInstalledApplications",
        Name: "Changes in installed applications",
        Description: "The report displays any changes made to installed applications in a specified period.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Software audit. The Url says "SoftwareAudit" and the Name says "Software inventory audit";
    /// lookups need the Url form.
    /// </summary>
    public static readonly PredefinedReportTemplate InventorySoftwareAudit = new PredefinedReportTemplate(
        Url: "InventorySoftwareAudit",
        Name: "Software inventory audit",
        Description: "The report displays a detailed list of all installed applications on the system.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Licence audit, filed under InventorySoftware and gated by the Inventory module rather than a
    /// licence-specific module.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryLicensesAudit = new PredefinedReportTemplate(
        Url: "InventoryLicensesAudit",
        Name: "Licenses inventory audit",
        Description: "The report displays a detailed list of all licenses.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Per-device software list. The Url uses "ListOfDeviceSoftware", while the Name reads
    /// "Software on device".
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryListOfDeviceSoftware = new PredefinedReportTemplate(
        Url: "InventoryListOfDeviceSoftware",
        Name: "Software on device",
        Description: "The report displays a comprehensive list of all software installed on the devices.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Most frequently installed applications, in InventorySoftware.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryMostPopularApplications = new PredefinedReportTemplate(
        Url: "InventoryMostPopularApplications",
        Name: "Most popular applications",
        Description: "The report displays the most frequently installed applications across devices.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Devices having given applications. Its Url and InventoryDevicesWithoutSpecificApplications
    /// share a prefix but are separate keys.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryDevicesWithInstalledApplications = new PredefinedReportTemplate(
        Url: "InventoryDevicesWithInstalledApplications",
        Name: "Devices with installed applications",
        Description: "The report displays a list of devices that have specific applications installed.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Complement of the previous report, under the same folder and module.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryDevicesWithoutSpecificApplications = new PredefinedReportTemplate(
        Url: "InventoryDevicesWithoutSpecificApplications",
        Name: "Devices without specific applications",
        Description: "The report displays devices that do not have specific applications installed.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Installation summary in InventorySoftware.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryApplicationInstallations = new PredefinedReportTemplate(
        Url: "InventoryApplicationInstallations",
        Name: "Application installations",
        Description: "The report displays a summary of all application installations across the system.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Ninth and last InventorySoftware entry. The plural "Devices" in the Url differs from the
    /// singular "device" in the Name.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryUserFilesOnDevices = new PredefinedReportTemplate(
        Url: "InventoryUserFilesOnDevices",
        Name: "User files on device",
        Description: "The report displays a list of user-generated files stored on the device.",
        Folder: PredefinedReportTemplateFolder.InventorySoftware,
        Module: NVisionModules.Inventory);

    #endregion
    
    #region Inventory - System information

    /// <summary>
    /// Opens the six-entry InventorySystemInformation folder. The Url spells "StartUp" with a
    /// capital U, which matters only for code comparing case-sensitively, such as GetByUrls over a
    /// plain list.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryStartUpCommands = new PredefinedReportTemplate(
        Url: "InventoryStartUpCommands",
        Name: "Start-up commands",
        Description: "The report displays a list of commands and applications configured to run at system start-up.",
        Folder: PredefinedReportTemplateFolder.InventorySystemInformation,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Environment variables report, gated on the Inventory module.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryEnvironmentVariables = new PredefinedReportTemplate(
        Url: "InventoryEnvironmentVariables",
        Name: "Environment variables",
        Description: "The report displays details of environment variables configured in the system.",
        Folder: PredefinedReportTemplateFolder.InventorySystemInformation,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Routing table report in InventorySystemInformation.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryRoutingTable = new PredefinedReportTemplate(
        Url: "InventoryRoutingTable",
        Name: "Routing table",
        Description: "The report displays the system's current routing table, showing network routes.",
        Folder: PredefinedReportTemplateFolder.InventorySystemInformation,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Network shares report, despite its network subject still gated by Inventory rather than
    /// NetworkMonitoring.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryNetworkShares = new PredefinedReportTemplate(
        Url: "InventoryNetworkShares",
        Name: "Network shares",
        Description: "The report displays a list of network shares available on the system, including shared folders and permissions.",
        Folder: PredefinedReportTemplateFolder.InventorySystemInformation,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Its Url "InventorySmart" carries none of the dots in the Name, so Of("S.M.A.R.T.") returns
    /// null while Of("inventorysmart") returns this entry.
    /// </summary>
    public static readonly PredefinedReportTemplate InventorySmart = new PredefinedReportTemplate(
        Url: "InventorySmart",
        Name: "S.M.A.R.T.",
        Description: "The report displays S.M.A.R.T. (Self-Monitoring, Analysis, and Reporting Technology) data for system drives, indicating drive health and performance.",
        Folder: PredefinedReportTemplateFolder.InventorySystemInformation,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Scheduled tasks report and last InventorySystemInformation entry.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryTaskScheduler = new PredefinedReportTemplate(
        Url: "InventoryTaskScheduler",
        Name: "Task scheduler",
        Description: "The report displays an overview of scheduled tasks configured in the Windows Task Scheduler.",
        Folder: PredefinedReportTemplateFolder.InventorySystemInformation,
        Module: NVisionModules.Inventory);

    #endregion
    
    #region Inventory - Assets

    /// <summary>
    /// First of seven templates in InventoryAssets.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryListOfAssets = new PredefinedReportTemplate(
        Url: "InventoryListOfAssets",
        Name: "Assets",
        Description: "The report displays a list of all assets.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Assets by type. The Url ends in "AssetsType" without "By", unlike the Name.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryListOfAssetsType = new PredefinedReportTemplate(
        Url: "InventoryListOfAssetsType",
        Name: "Assets by type",
        Description: "The report displays a list of all assets with a breakdown by type.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Assets by responsible person, in the same folder and gate.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryListOfAssetsPersonResponsible = new PredefinedReportTemplate(
        Url: "InventoryListOfAssetsPersonResponsible",
        Name: "Assets by person responsible",
        Description: "The report displays a list of all assets with a breakdown by person responsible.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Assets by department. Like its siblings, its Url begins "InventoryListOfAssets", yet Of only
    /// returns an exact, case-insensitive match.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryListOfAssetsDepartment = new PredefinedReportTemplate(
        Url: "InventoryListOfAssetsDepartment",
        Name: "Assets by department",
        Description: "The report displays a list of all assets with a breakdown by department.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Detailed per-asset report in InventoryAssets.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryDetailsOfAssets = new PredefinedReportTemplate(
        Url: "InventoryDetailsOfAssets",
        Name: "Details of assets",
        Description: "The report displays detailed information about each asset.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Asset ranking by ticket count. Although it concerns tickets, HasAccess checks only the
    /// Inventory module for it, not Helpdesk.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryAssetsByNumberOfTickets = new PredefinedReportTemplate(
        Url: "InventoryAssetsByNumberOfTickets",
        Name: "Assets by number of tickets",
        Description: "The report displays a list of all assets by number of tickets.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    /// <summary>
    /// Asset actions and last InventoryAssets entry.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryAssetActions = new PredefinedReportTemplate(
        Url: "InventoryAssetActions",
        Name: "Asset actions",
        Description: "The report displays a list of actions performed on assets, such as repairs, reviews, or updates.",
        Folder: PredefinedReportTemplateFolder.InventoryAssets,
        Module: NVisionModules.Inventory);

    #endregion
    
    #region Inventory - Relations

    /// <summary>
    /// Only template in the InventoryRelations folder. Its Name "Relationship Overview" differs
    /// from the Url wording, so only "InventoryObjectRelations" in any case finds it.
    /// </summary>
    public static readonly PredefinedReportTemplate InventoryObjectRelations = new PredefinedReportTemplate(
        Url: "InventoryObjectRelations",
        Name: "Relationship Overview",
        Description: "The report displays relationships between objects (users, user groups, assets, licenses, etc.) in a format suitable for export and further analysis.",
        Folder: PredefinedReportTemplateFolder.InventoryRelations,
        Module: NVisionModules.Inventory);

    #endregion
    
    #region Alerts

    /// <summary>
    /// First of ten Alerts templates, all with Module null. HasAccess therefore returns true for
    /// each of them without consulting HasAnyFlag.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsBestWorstDevicesByNumberOfEvents = new PredefinedReportTemplate(
        Url: "AlertsBestWorstDevicesByNumberOfEvents",
        Name: "Devices ranked by number of events",
        Description: "The report displays the most or least problematic devices by number of events.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Event frequency list in Folder Alerts, with no module requirement.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsMostFrequentEvents = new PredefinedReportTemplate(
        Url: "AlertsMostFrequentEvents",
        Name: "Most frequent events",
        Description: "The report displays a list of events sorted by the number of occurrences.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Event log over a period. An empty modules value would still pass HasAccess here because the
    /// null Module short-circuits the check.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsEventLog = new PredefinedReportTemplate(
        Url: "AlertsEventLog",
        Name: "Event log",
        Description: "The report displays all events in a specified period.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Per-device alert counts over time. Its Url contains the shorter key
    /// "AlertsNumberOfAlertsOverTime" only in part, and Of compares whole strings.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsNumberOfAlertsOnDeviceOverTime = new PredefinedReportTemplate(
        Url: "AlertsNumberOfAlertsOnDeviceOverTime",
        Name: "Number of alerts on device over time",
        Description: "The report displays the number of triggered alerts in a specified period, with a breakdown by device.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Alert counts over time without the per-device breakdown; also module-free.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsNumberOfAlertsOverTime = new PredefinedReportTemplate(
        Url: "AlertsNumberOfAlertsOverTime",
        Name: "Number of alerts over time",
        Description: "The report displays the number of triggered alerts in a specified period.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Per-device alert counts by time of day, in Folder Alerts.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsNumberOfAlertsOnDeviceByTimeOfDay = new PredefinedReportTemplate(
        Url: "AlertsNumberOfAlertsOnDeviceByTimeOfDay",
        Name: "Number of alerts on device by time of day",
        Description: "The report displays the number of triggered alerts by time of day, with a breakdown by device.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Alert counts by time of day, available to any module set through HasAccess.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsNumberOfAlertsByTimeOfDay = new PredefinedReportTemplate(
        Url: "AlertsNumberOfAlertsByTimeOfDay",
        Name: "Number of alerts by time of day",
        Description: "The report displays the number of triggered alerts by time of day.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Per-device alert counts by day of week.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsNumberOfAlertsOnDeviceByDayOfWeek = new PredefinedReportTemplate(
        Url: "AlertsNumberOfAlertsOnDeviceByDayOfWeek",
        Name: "Number of alerts on device by day of week",
        Description: "The report displays the number of triggered alerts by day of week, with a breakdown by device.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Alert counts by day of week, ungated like the rest of the Alerts region.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsNumberOfAlertsByDayOfWeek = new PredefinedReportTemplate(
        Url: "AlertsNumberOfAlertsByDayOfWeek",
        Name: "Number of alerts by day of week",
        Description: "The report displays the number of triggered alerts by day of week.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    /// <summary>
    /// Alert versus no-alert time, and the tenth and last Alerts entry.
    /// </summary>
    public static readonly PredefinedReportTemplate AlertsTotalAlertAndNoAlertTime = new PredefinedReportTemplate(
        Url: "AlertsTotalAlertAndNoAlertTime",
        Name: "Total alert time and time with no alerts",
        Description: "The report displays a summary of the duration of alert time and time without any alerts.",
        Folder: PredefinedReportTemplateFolder.Alerts,
        Module: null);

    #endregion
    
    #region Network - Services

    /// <summary>
    /// First of six NetworkServices templates. HasAccess requires HasAnyFlag to accept
    /// NVisionModules.NetworkMonitoring.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkServicePerformanceChartOverTime = new PredefinedReportTemplate(
        Url: "NetworkServicePerformanceChartOverTime",
        Name: "Service performance chart over time",
        Description: "The report displays a chart of the response time and % of packets lost of the selected or all services of the device in a specified period.",
        Folder: PredefinedReportTemplateFolder.NetworkServices,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Service performance by time of day, in NetworkServices.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkServicePerformanceChartByTimeOfDay = new PredefinedReportTemplate(
        Url: "NetworkServicePerformanceChartByTimeOfDay",
        Name: "Service performance chart by time of day",
        Description: "The report displays a chart of the response time and % of packets lost of the selected or all services of the device by time of day.",
        Folder: PredefinedReportTemplateFolder.NetworkServices,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Service performance by day of week, under the NetworkMonitoring gate.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkServicePerformanceChartByDayOfWeek = new PredefinedReportTemplate(
        Url: "NetworkServicePerformanceChartByDayOfWeek",
        Name: "Service performance chart by day of week",
        Description: "The report displays a chart of the response time and % of packets lost of the selected or all services of the device by day of week.",
        Folder: PredefinedReportTemplateFolder.NetworkServices,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Best and worst devices by service performance. The slash in the Name has no counterpart in
    /// the Url key.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkBestWorstDevicesByServicePerformance = new PredefinedReportTemplate(
        Url: "NetworkBestWorstDevicesByServicePerformance",
        Name: "Best/worst devices by service performance",
        Description: "The report displays the devices with the shortest or longest response time.",
        Folder: PredefinedReportTemplateFolder.NetworkServices,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// General service information in NetworkServices.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkServicesGeneralInformation = new PredefinedReportTemplate(
        Url: "NetworkServicesGeneralInformation",
        Name: "Services - general information",
        Description: "The report displays all the device services along with key performance information.",
        Folder: PredefinedReportTemplateFolder.NetworkServices,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Operating and non-operating time of services, and last of the NetworkServices entries.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkServicesTimeOfOperationNonOperation = new PredefinedReportTemplate(
        Url: "NetworkServicesTimeOfOperationNonOperation",
        Name: "Services - time of operation/non-operation",
        Description: "The report displays the operational and non-operational times of services on the device.",
        Folder: PredefinedReportTemplateFolder.NetworkServices,
        Module: NVisionModules.NetworkMonitoring);

    #endregion
    
    #region Network - Performance counters

    /// <summary>
    /// Opens the ten-entry NetworkCounters folder, all gated on NetworkMonitoring.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkPerformanceCounters = new PredefinedReportTemplate(
        Url: "NetworkPerformanceCounters",
        Name: "Performance counters",
        Description: "The report displays a list of performance counters.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Counter values over time. Its Url is singular "Counter", unlike "Counters" in the entry
    /// above, so the two never collide.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkPerformanceCounterChartOverTime = new PredefinedReportTemplate(
        Url: "NetworkPerformanceCounterChartOverTime",
        Name: "Performance counter chart over time",
        Description: "The report displays a chart of counter values in a specified period.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Counter values by time of day in NetworkCounters.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkPerformanceCounterChartByTimeOfDay = new PredefinedReportTemplate(
        Url: "NetworkPerformanceCounterChartByTimeOfDay",
        Name: "Performance counter chart by time of day",
        Description: "The report displays a chart of counter values by time of day.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Counter values by day of week, under the same module gate.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkPerformanceCounterChartByDayOfWeek = new PredefinedReportTemplate(
        Url: "NetworkPerformanceCounterChartByDayOfWeek",
        Name: "Performance counter chart by day of week",
        Description: "The report displays a chart of counter values by day of week.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Device ranking by counter value, in NetworkCounters.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkBestWorstDevicesByPerformanceCounter = new PredefinedReportTemplate(
        Url: "NetworkBestWorstDevicesByPerformanceCounter",
        Name: "Best/worst devices by performance counter",
        Description: "The report displays devices ranked by performance counter values, showing the best-performing and worst-performing devices.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Total time at a counter value. The Url begins "NetworkTotalTime", shared with the
    /// device-status report that follows.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkTotalTimeOfCounterValue = new PredefinedReportTemplate(
        Url: "NetworkTotalTimeOfCounterValue",
        Name: "Total time of counter value",
        Description: "The report displays the total time the performance counter spent at the specified value.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Total time in a device status. It is filed under NetworkCounters and gated by
    /// NetworkMonitoring, although the region also holds non-counter reports.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkTotalTimeOfDeviceStatus = new PredefinedReportTemplate(
        Url: "NetworkTotalTimeOfDeviceStatus",
        Name: "Total time of device status",
        Description: "The report displays the total time the device spent in the specified status.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Uninterrupted time at a counter value, paired with the total-time variant above.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkUninterruptedTimeOfCounterValue = new PredefinedReportTemplate(
        Url: "NetworkUninterruptedTimeOfCounterValue",
        Name: "Uninterrupted time of counter value",
        Description: "The report displays the uninterrupted time the performance counter spent at the specified value.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Uninterrupted time in a device status, in NetworkCounters.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkUninterruptedTimeOfDeviceStatus = new PredefinedReportTemplate(
        Url: "NetworkUninterruptedTimeOfDeviceStatus",
        Name: "Uninterrupted time of device status",
        Description: "The report displays the uninterrupted time the device spent in the specified status.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    /// <summary>
    /// Interface traffic and last of the NetworkCounters entries.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkInterfaceTraffic = new PredefinedReportTemplate(
        Url: "NetworkInterfaceTraffic",
        Name: "Interface traffic",
        Description: "The report displays the amount of traffic going through network interfaces.",
        Folder: PredefinedReportTemplateFolder.NetworkCounters,
        Module: NVisionModules.NetworkMonitoring);

    #endregion
    
    #region Network - Other

    /// <summary>
    /// Only template in the NetworkOther folder. It is gated on NetworkMonitoring, so its access
    /// follows the same HasAnyFlag check as the network reports above.
    /// </summary>
    public static readonly PredefinedReportTemplate NetworkWindowsEventLog = new PredefinedReportTemplate(
        Url: "NetworkWindowsEventLog",
        Name: "Windows Event Log",
        Description: "The report displays a list of entries from the Windows event log.",
        Folder: PredefinedReportTemplateFolder.NetworkOther,
        Module: NVisionModules.NetworkMonitoring);

    #endregion
    
    #region Users - Applications

    /// <summary>
    /// First of eleven templates in UsersApplications, each gated on NVisionModules.UserMonitoring.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersApplicationUsageOverTime = new PredefinedReportTemplate(
        Url: "UsersApplicationUsageOverTime",
        Name: "Application usage over time",
        Description: "The report displays application usage over time by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Total application usage time per user. Of compares whole strings, so it does not return this
    /// entry for "UsersApplicationUsageTimeFromGroup".
    /// </summary>
    public static readonly PredefinedReportTemplate UsersApplicationUsageTime = new PredefinedReportTemplate(
        Url: "UsersApplicationUsageTime",
        Name: "Application usage time",
        Description: "The report displays the total application usage time by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Usage time from a group, in UsersApplications under the UserMonitoring gate.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersApplicationUsageTimeFromGroup = new PredefinedReportTemplate(
        Url: "UsersApplicationUsageTimeFromGroup",
        Name: "Application usage time from group",
        Description: "The report displays the total application usage time from group by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// The doubled "UsersUsers" in this Url is part of the key and has to be passed exactly, apart
    /// from case.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUsersSummaryOfApplicationUsage = new PredefinedReportTemplate(
        Url: "UsersUsersSummaryOfApplicationUsage",
        Name: "Users - Summary of application usage",
        Description: "The report displays a summary of application usage by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Daily per-user summary, distinguished from the entry above only by the "ForEachDay" suffix.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUsersSummaryOfApplicationUsageForEachDay = new PredefinedReportTemplate(
        Url: "UsersUsersSummaryOfApplicationUsageForEachDay",
        Name: "Users - Summary of application usage (for each day)",
        Description: "The report displays a daily summary of application usage by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Per-user summary from a group, in UsersApplications.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUsersSummaryOfApplicationUsageFromGroup = new PredefinedReportTemplate(
        Url: "UsersUsersSummaryOfApplicationUsageFromGroup",
        Name: "Users - Summary of application usage from group",
        Description: "The report displays a summary of application usage from group by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Daily per-user summary from a group; its Url is among the longest keys, and Of still needs
    /// the full string.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUsersSummaryOfApplicationUsageFromGroupForEachDay = new PredefinedReportTemplate(
        Url: "UsersUsersSummaryOfApplicationUsageFromGroupForEachDay",
        Name: "Users - Summary of application usage from group (for each day)",
        Description: "The report displays a daily summary of application usage from group by user.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Per-user-group summary. The Url uses "UsersUserGroups", where the Name begins "User groups".
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserGroupsSummaryOfApplicationUsage = new PredefinedReportTemplate(
        Url: "UsersUserGroupsSummaryOfApplicationUsage",
        Name: "User groups - Summary of application usage",
        Description: "The report displays a summary of application usage by user group.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Daily per-user-group summary under the UserMonitoring gate.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserGroupsSummaryOfApplicationUsageForEachDay = new PredefinedReportTemplate(
        Url: "UsersUserGroupsSummaryOfApplicationUsageForEachDay",
        Name: "User groups - Summary of application usage (for each day)",
        Description: "The report displays a daily summary of application usage by user group.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Per-user-group summary from a group, in UsersApplications.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserGroupsSummaryOfApplicationUsageFromGroup = new PredefinedReportTemplate(
        Url: "UsersUserGroupsSummaryOfApplicationUsageFromGroup",
        Name: "User groups - Summary of application usage from group",
        Description: "The report displays a summary of application usage from group by user group.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Daily per-user-group summary from a group and last UsersApplications entry.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserGroupsSummaryOfApplicationUsageFromGroupForEachDay = new PredefinedReportTemplate(
        Url: "UsersUserGroupsSummaryOfApplicationUsageFromGroupForEachDay",
        Name: "User groups - Summary of application usage from group (for each day)",
        Description: "The report displays a daily summary of application usage from group by user group.",
        Folder: PredefinedReportTemplateFolder.UsersApplications,
        Module: NVisionModules.UserMonitoring);

    #endregion
    
    #region Users - Websites

    /// <summary>
    /// One of two entries in UsersWebsites, gated on UserMonitoring.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersWebsitesVisited = new PredefinedReportTemplate(
        Url: "UsersWebsitesVisited",
        Name: "Websites visited",
        Description: "The report displays a list of websites visited by users.",
        Folder: PredefinedReportTemplateFolder.UsersWebsites,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Ranking of website visitors, the second UsersWebsites entry.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersRankingOfWebsiteVisitors = new PredefinedReportTemplate(
        Url: "UsersRankingOfWebsiteVisitors",
        Name: "Ranking of website visitors",
        Description: "The report displays a ranking of users based on website visits.",
        Folder: PredefinedReportTemplateFolder.UsersWebsites,
        Module: NVisionModules.UserMonitoring);

    #endregion
    
    #region Users - Working time

    public static readonly PredefinedReportTemplate UsersSummaryOfUserActivity = new PredefinedReportTemplate(
        Url: "UsersSummaryOfUserActivity",
        Name: "Summary of user activity",
        Description: "The report displays a summary of user activities in working time.",
        Folder: PredefinedReportTemplateFolder.UsersWorkingTime,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Working time in intervals. It shares the UserMonitoring gate, so HasAccess treats it exactly
    /// like the summary above.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersDetailsOfWorkingTime = new PredefinedReportTemplate(
        Url: "UsersDetailsOfWorkingTime",
        Name: "Details of working time",
        Description: "The report displays detailed information about working time in intervals.",
        Folder: PredefinedReportTemplateFolder.UsersWorkingTime,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Working time per day in UsersWorkingTime.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersWorkingTimeByDay = new PredefinedReportTemplate(
        Url: "UsersWorkingTimeByDay",
        Name: "Working time by day",
        Description: "The report displays the user working time by day.",
        Folder: PredefinedReportTemplateFolder.UsersWorkingTime,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Daily working time per user. Its Url ends in "ByUser", where the previous one ends in
    /// "ByDay", and exact comparison keeps them apart.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersWorkingTimeByUser = new PredefinedReportTemplate(
        Url: "UsersWorkingTimeByUser",
        Name: "Working time by user",
        Description: "The report displays the daily working time by user.",
        Folder: PredefinedReportTemplateFolder.UsersWorkingTime,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Login history on devices, filed under UsersWorkingTime and last of that folder.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersHistoryOfActivityOnDevices = new PredefinedReportTemplate(
        Url: "UsersHistoryOfActivityOnDevices",
        Name: "History of user activity on devices",
        Description: "The report displays the history of user login activity on devices.",
        Folder: PredefinedReportTemplateFolder.UsersWorkingTime,
        Module: NVisionModules.UserMonitoring);

    #endregion
    
    #region Users - Configuration

    /// <summary>
    /// Opens the four-entry UsersConfiguration folder. The Url uses "UsersUserConfiguration", while
    /// the Name reads "User Configuration - Settings".
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserConfigurationSettings = new PredefinedReportTemplate(
        Url: "UsersUserConfigurationSettings",
        Name: "User Configuration - Settings",
        Description: "The report displays the monitoring profile and user settings.",
        Folder: PredefinedReportTemplateFolder.UsersConfiguration,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Configuration with website filtering rules, under the UserMonitoring gate.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserConfigurationWebsiteFiltering = new PredefinedReportTemplate(
        Url: "UsersUserConfigurationWebsiteFiltering",
        Name: "User Configuration - Website filtering",
        Description: "The report displays the user configuration, including rules for filtering access to websites.",
        Folder: PredefinedReportTemplateFolder.UsersConfiguration,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Configuration with application blocking rules, in UsersConfiguration.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserConfigurationApplicationBlocking = new PredefinedReportTemplate(
        Url: "UsersUserConfigurationApplicationBlocking",
        Name: "User Configuration - Application blocking",
        Description: "The report displays the user configuration, including rules for blocking application usage.",
        Folder: PredefinedReportTemplateFolder.UsersConfiguration,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Configuration with file download blocking, the last UsersConfiguration entry.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersUserConfigurationFileDownloadBlocking = new PredefinedReportTemplate(
        Url: "UsersUserConfigurationFileDownloadBlocking",
        Name: "User Configuration - File Download blocking",
        Description: "The report displays the user configuration, including rules for blocking file downloads.",
        Folder: PredefinedReportTemplateFolder.UsersConfiguration,
        Module: NVisionModules.UserMonitoring);

    #endregion
    
    #region Users - Messages

    /// <summary>
    /// One of two entries in UsersMessages. The Url drops the slash and hyphen of the Name's
    /// "e-mail" and "POP3/SMTP".
    /// </summary>
    public static readonly PredefinedReportTemplate UsersListOfEmailMessagesPop3Smtp = new PredefinedReportTemplate(
        Url: "UsersListOfEmailMessagesPop3Smtp",
        Name: "List of e-mail messages (POP3/SMTP)",
        Description: "The report displays a list of email messages sent and received using POP3/SMTP protocols.",
        Folder: PredefinedReportTemplateFolder.UsersMessages,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Summary counterpart of the e-mail list, also in UsersMessages and gated on UserMonitoring.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersSummaryOfEmailMessagesPop3Smtp = new PredefinedReportTemplate(
        Url: "UsersSummaryOfEmailMessagesPop3Smtp",
        Name: "Summary of e-mail messages (POP3/SMTP)",
        Description: "The report displays a summary of email messages sent and received using POP3/SMTP protocols.",
        Folder: PredefinedReportTemplateFolder.UsersMessages,
        Module: NVisionModules.UserMonitoring);

    #endregion
    
    #region Users - Link usage

    /// <summary>
    /// First of five UsersLinkUsage templates. Of returns it only for this exact key, not for the
    /// longer keys that begin with it.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersLinkUsageForProtocols = new PredefinedReportTemplate(
        Url: "UsersLinkUsageForProtocols",
        Name: "Link usage for protocols",
        Description: "The report displays link usage for protocols.",
        Folder: PredefinedReportTemplateFolder.UsersLinkUsage,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Per-device link usage for protocols in UsersLinkUsage.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersLinkUsageForProtocolsOnEachDevice = new PredefinedReportTemplate(
        Url: "UsersLinkUsageForProtocolsOnEachDevice",
        Name: "Link usage for protocols on each device",
        Description: "The report displays link usage for protocols on each device.",
        Folder: PredefinedReportTemplateFolder.UsersLinkUsage,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Aggregated protocol link usage, under the UserMonitoring gate.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersLinkUsageForProtocolsAggregate = new PredefinedReportTemplate(
        Url: "UsersLinkUsageForProtocolsAggregate",
        Name: "Link usage for protocols (aggregate)",
        Description: "The report displays aggregated link usage for protocols.",
        Folder: PredefinedReportTemplateFolder.UsersLinkUsage,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Link usage for protocol groups. The "Groups" after "Protocol" makes it a different key from
    /// the protocol entries above.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersLinkUsageForProtocolGroups = new PredefinedReportTemplate(
        Url: "UsersLinkUsageForProtocolGroups",
        Name: "Link usage for protocol groups",
        Description: "The report displays link usage for protocol groups.",
        Folder: PredefinedReportTemplateFolder.UsersLinkUsage,
        Module: NVisionModules.UserMonitoring);

    /// <summary>
    /// Per-device link usage for protocol groups and last UsersLinkUsage entry.
    /// </summary>
    public static readonly PredefinedReportTemplate UsersLinkUsageForProtocolGroupsOnEachDevice = new PredefinedReportTemplate(
        Url: "UsersLinkUsageForProtocolGroupsOnEachDevice",
        Name: "Link usage for protocol groups on each device",
        Description: "The report displays link usage for protocol groups on each device.",
        Folder: PredefinedReportTemplateFolder.UsersLinkUsage,
        Module: NVisionModules.UserMonitoring);

    #endregion
    
    #region Devices

    /// <summary>
    /// First of five DevicesMonitoring templates, all with Module null, so HasAccess admits them
    /// for any module set.
    /// </summary>
    public static readonly PredefinedReportTemplate DevicesAgentInformationAndInventoryData = new PredefinedReportTemplate(
        Url: "DevicesAgentInformationAndInventoryData",
        Name: "Agent information and inventory data",
        Description: "The report displays a list of agents on the devices with information about the inventories carried out.",
        Folder: PredefinedReportTemplateFolder.DevicesMonitoring,
        Module: null);

    /// <summary>
    /// Port mapping for layer-two devices, in DevicesMonitoring and module-free.
    /// </summary>
    public static readonly PredefinedReportTemplate DevicesPortMapping = new PredefinedReportTemplate(
        Url: "DevicesPortMapping",
        Name: "Port mapping",
        Description: "The report displays ports for layer two network devices with information about connected devices.",
        Folder: PredefinedReportTemplateFolder.DevicesMonitoring,
        Module: null);

    /// <summary>
    /// Network device monitoring summary. Despite the network subject, it has no NetworkMonitoring
    /// gate, because Module is null.
    /// </summary>
    public static readonly PredefinedReportTemplate DevicesSummaryOfNetworkDeviceMonitoring = new PredefinedReportTemplate(
        Url: "DevicesSummaryOfNetworkDeviceMonitoring",
        Name: "Summary of network device monitoring",
        Description: "The report displays a summary of network device monitoring and its basic information.",
        Folder: PredefinedReportTemplateFolder.DevicesMonitoring,
        Module: null);

    /// <summary>
    /// Operating and non-operating time of devices, available through HasAccess without any module
    /// check.
    /// </summary>
    public static readonly PredefinedReportTemplate DevicesOperatingNonOperatingTime = new PredefinedReportTemplate(
        Url: "DevicesOperatingNonOperatingTime",
        Name: "Device operating/non-operating time",
        Description: "The report displays the percentage of operating and non-operating time of the device.",
        Folder: PredefinedReportTemplateFolder.DevicesMonitoring,
        Module: null);

    /// <summary>
    /// Device status changes over time, the last of the module-free Devices entries.
    /// </summary>
    public static readonly PredefinedReportTemplate DevicesChangesInDeviceStatus = new PredefinedReportTemplate(
        Url: "DevicesChangesInDeviceStatus",
        Name: "Changes in device status",
        Description: "The report displays changes in the status of devices over time.",
        Folder: PredefinedReportTemplateFolder.DevicesMonitoring,
        Module: null);

    #endregion
    
    #region DataGuard

    /// <summary>
    /// First of four DataGuard templates. HasAccess requires HasAnyFlag to accept
    /// NVisionModules.DataGuard.
    /// </summary>
    public static readonly PredefinedReportTemplate DataGuardAudit = new PredefinedReportTemplate(
        Url: "DataGuardAudit",
        Name: "DataGuard audit",
        Description: "The report displays information about operations performed on protected devices.",
        Folder: PredefinedReportTemplateFolder.DataGuard,
        Module: NVisionModules.DataGuard);

    /// <summary>
    /// List of known devices in the DataGuard folder, under the same gate.
    /// </summary>
    public static readonly PredefinedReportTemplate DataGuardKnownDevices = new PredefinedReportTemplate(
        Url: "DataGuardKnownDevices",
        Name: "Known DataGuard devices",
        Description: "The report displays a list of devices used on the network.",
        Folder: PredefinedReportTemplateFolder.DataGuard,
        Module: NVisionModules.DataGuard);

    /// <summary>
    /// Access rights for a user, in DataGuard.
    /// </summary>
    public static readonly PredefinedReportTemplate DataGuardAccessRightsForUser = new PredefinedReportTemplate(
        Url: "DataGuardAccessRightsForUser",
        Name: "DataGuard access rights for user",
        Description: "The report displays information about access rights to DataGuard devices for the user.",
        Folder: PredefinedReportTemplateFolder.DataGuard,
        Module: NVisionModules.DataGuard);

    /// <summary>
    /// Access rights of trustees to a device, and the last template declared before All.
    /// </summary>
    public static readonly PredefinedReportTemplate DataGuardAccessRightsToDevice = new PredefinedReportTemplate(
        Url: "DataGuardAccessRightsToDevice",
        Name: "DataGuard access rights to device",
        Description: "The report displays information about the access rights of trustees to the DataGuard device.",
        Folder: PredefinedReportTemplateFolder.DataGuard,
        Module: NVisionModules.DataGuard);

    #endregion
    
    /// <summary>
    /// Master list that Of, GetByUrls and HasAccess read. A template declared above but not placed
    /// here is invisible to all three, and HasAccess would then treat its Url as unknown and return
    /// true. The list must stay after every field it names, because static initialisers run top to
    /// bottom and a field declared below would still be null when the list is built. Order matters
    /// too: Of returns the first match, and GetByUrls keeps this order in its result.
    /// </summary>
    public static readonly IReadOnlyList<PredefinedReportTemplate> All =
    [
        SubReportLogoLandscape,
        SubReportLogo,
        SubReportPageFooterA4Landscape,
        SubReportPageFooterA4,
        ClosedTicketsByDays,
        ClosedTicketsByWeeks,
        ClosedTicketsByMonths,
        ClosedTicketsByAssignees,
        ClosedTicketsByPriorities,
        ClosedTicketsByCategories,
        ClosedTicketsByDepartments,
        TicketsResponseTimeByDays,
        TicketsResponseTimeByWeeks,
        TicketsResponseTimeByMonths,
        TicketsSummaryNumberOfEvents,
        TicketsUserActivityInTickets,
        TicketsFirstResponseTimeByUsers,
        UnclosedTicketsSummary,
        UnclosedTicketsByAssignees,
        UnclosedTicketsByPriorities,
        UnclosedTicketsByCategories,
        UnclosedTicketsByDepartments,
        ClosedTicketsUnderSlaSummary,
        ClosedTicketsUnderSlaByDays,
        ClosedTicketsUnderSlaByWeeks,
        ClosedTicketsUnderSlaByMonths,
        ClosedTicketsUnderSlaByAssignees,
        ClosedTicketsUnderSlaByDepartments,
        SlaMetricCourseSummary,
        SlaMetricCourseByDays,
        SlaMetricCourseByWeeks,
        SlaMetricCourseByMonths,
        SlaMetricCourseByAssignees,
        SlaMetricCourseByDepartments,
        SlaViolationsByViolationDate,
        SlaViolationsByClosingDate,
        HelpdeskTicketDetails,
        SmartTimeProductivityUser,
        SmartTimeProductivityUserGroup,
        SmartTimeProductivityUserSubordinates,
        SmartTimeTimeInApplicationsUser,
        SmartTimeTimeInApplicationsUserGroup,
        SmartTimeTimeInApplicationsUserSubordinates,
        SmartTimeTimeByApplicationCategoryUser,
        SmartTimeTimeByApplicationCategoryUserGroup,
        SmartTimeTimeByApplicationCategoryUserSubordinates,
        SmartTimeApplications,
        SmartTimeApplicationsProductivityExceptions,
        SmartTimeUserActivityChartOverTime,
        InventoryHardwareConfiguration,
        InventoryChangesInHardwareConfiguration,
        InventoryChangesInInstalledApplications,
        InventorySoftwareAudit,
        InventoryLicensesAudit,
        InventoryListOfDeviceSoftware,
        InventoryMostPopularApplications,
        InventoryDevicesWithInstalledApplications,
        InventoryDevicesWithoutSpecificApplications,
        InventoryApplicationInstallations,
        InventoryUserFilesOnDevices,
        InventoryStartUpCommands,
        InventoryEnvironmentVariables,
        InventoryRoutingTable,
        InventoryNetworkShares,
        InventorySmart,
        InventoryTaskScheduler,
        InventoryListOfAssets,
        InventoryListOfAssetsType,
        InventoryListOfAssetsPersonResponsible,
        InventoryListOfAssetsDepartment,
        InventoryDetailsOfAssets,
        InventoryAssetsByNumberOfTickets,
        InventoryAssetActions,
        InventoryObjectRelations,
        AlertsBestWorstDevicesByNumberOfEvents,
        AlertsMostFrequentEvents,
        AlertsEventLog,
        AlertsNumberOfAlertsOnDeviceOverTime,
        AlertsNumberOfAlertsOverTime,
        AlertsNumberOfAlertsOnDeviceByTimeOfDay,
        AlertsNumberOfAlertsByTimeOfDay,
        AlertsNumberOfAlertsOnDeviceByDayOfWeek,
        AlertsNumberOfAlertsByDayOfWeek,
        AlertsTotalAlertAndNoAlertTime,
        NetworkServicePerformanceChartOverTime,
        NetworkServicePerformanceChartByTimeOfDay,
        NetworkServicePerformanceChartByDayOfWeek,
        NetworkBestWorstDevicesByServicePerformance,
        NetworkServicesGeneralInformation,
        NetworkServicesTimeOfOperationNonOperation,
        NetworkPerformanceCounters,
        NetworkPerformanceCounterChartOverTime,
        NetworkPerformanceCounterChartByTimeOfDay,
        NetworkPerformanceCounterChartByDayOfWeek,
        NetworkBestWorstDevicesByPerformanceCounter,
        NetworkTotalTimeOfCounterValue,
        NetworkTotalTimeOfDeviceStatus,
        NetworkUninterruptedTimeOfCounterValue,
        NetworkUninterruptedTimeOfDeviceStatus,
        NetworkInterfaceTraffic,
        NetworkWindowsEventLog,
        UsersApplicationUsageOverTime,
        UsersApplicationUsageTime,
        UsersApplicationUsageTimeFromGroup,
        UsersUsersSummaryOfApplicationUsage,
        UsersUsersSummaryOfApplicationUsageForEachDay,
        UsersUsersSummaryOfApplicationUsageFromGroup,
        UsersUsersSummaryOfApplicationUsageFromGroupForEachDay,
        UsersUserGroupsSummaryOfApplicationUsage,
        UsersUserGroupsSummaryOfApplicationUsageForEachDay,
        UsersUserGroupsSummaryOfApplicationUsageFromGroup,
        UsersUserGroupsSummaryOfApplicationUsageFromGroupForEachDay,
        UsersWebsitesVisited,
        UsersRankingOfWebsiteVisitors,
        UsersSummaryOfUserActivity,
        UsersDetailsOfWorkingTime,
        UsersWorkingTimeByDay,
        UsersWorkingTimeByUser,
        UsersHistoryOfActivityOnDevices,
        UsersUserConfigurationSettings,
        UsersUserConfigurationWebsiteFiltering,
        UsersUserConfigurationApplicationBlocking,
        UsersUserConfigurationFileDownloadBlocking,
        UsersListOfEmailMessagesPop3Smtp,
        UsersSummaryOfEmailMessagesPop3Smtp,
        UsersLinkUsageForProtocols,
        UsersLinkUsageForProtocolsOnEachDevice,
        UsersLinkUsageForProtocolsAggregate,
        UsersLinkUsageForProtocolGroups,
        UsersLinkUsageForProtocolGroupsOnEachDevice,
        DevicesAgentInformationAndInventoryData,
        DevicesPortMapping,
        DevicesSummaryOfNetworkDeviceMonitoring,
        DevicesOperatingNonOperatingTime,
        DevicesChangesInDeviceStatus,
        DataGuardAudit,
        DataGuardKnownDevices,
        DataGuardAccessRightsForUser,
        DataGuardAccessRightsToDevice,
    ];

    /// <summary>
    /// Returns the template whose Url equals the argument ignoring case, or null when none does. A
    /// null argument also yields null, since string.Equals with a comparison type returns false for
    /// a null value. For example, Of("inventorysmart") returns InventorySmart, while
    /// Of("S.M.A.R.T.") returns null because Name is never consulted.
    /// </summary>
    public static PredefinedReportTemplate? Of(string url)
    {
        // Linear scan of All in list order. If two Urls differed only in case, the one listed
        // first would always win, and the other could not be reached through this method.
        return All.FirstOrDefault(x => x.Url.Equals(url, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Filters All down to the templates whose Url appears in urls, keeping All's order and
    /// dropping unknown keys. Duplicates in urls don't duplicate results, because each template is
    /// tested once: ["DataGuardAudit", "DataGuardAudit", "Nope"] gives a one-item list. Unlike Of,
    /// matching is case-sensitive for arrays and lists, so "dataguardaudit" matches nothing.
    /// </summary>
    public static IReadOnlyList<PredefinedReportTemplate> GetByUrls(IEnumerable<string> urls)
    {
        // Enumerable.Contains runs once per template in All, so urls is enumerated repeatedly and
        // must tolerate that; a lazy query is re-evaluated on each pass. When urls is an
        // ICollection<string>, such as a HashSet, that collection's own Contains and comparer
        // decide the match. A null urls throws ArgumentNullException once ToList forces the query.
        return All.Where(x => urls.Contains(x.Url)).ToList();
    }

    /// <summary>
    /// Decides whether a module set may use the template with the given Url. It returns true when
    /// the template has a null Module, and also when Of finds no template at all, because the
    /// null-conditional yields null in both cases. Otherwise the answer comes from HasAnyFlag on
    /// the caller's modules with the template's Module. For example, HasAccess(m, "AlertsEventLog")
    /// is true for any m, and HasAccess(m, "DataGuardAudit") depends on m.HasAnyFlag(DataGuard).
    /// </summary>
    public static bool HasAccess(NVisionModules modules, string url)
    {
        // The lookup goes through Of, so the url is matched case-insensitively here, even though
        // GetByUrls is case-sensitive for plain sequences.
        var predefinedReportTemplate = Of(url);

        // The || short-circuits: Module.Value is read only after the left side has shown the
        // template and its Module to be non-null, so the read cannot throw
        // InvalidOperationException.
        return predefinedReportTemplate?.Module == null
            || modules.HasAnyFlag(predefinedReportTemplate.Module.Value);
    }
}
