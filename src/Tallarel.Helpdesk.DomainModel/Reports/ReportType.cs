/*
 * Report kinds, numbered 0 to 31 in declaration order. They fall into families: closed tickets,
 * activities, reaction time, current tickets, SLA in closed tickets, SLA course and SLA metric
 * over-run. Within a family they split either by time bucket (days, weeks, months) or by assignee,
 * category, priority or department. Inserting a member anywhere but the end shifts every later
 * number.
 */
namespace Tallarel.Helpdesk.DomainModel.Reports
{
    public enum ReportType
    {
        ClosedTicketsDays,
        ClosedTicketsWeeks,
        ClosedTicketsMonths,
        ClosedTicketsAssignees,
        ClosedTicketsCategories,
        ClosedTicketsPriorities,
        ClosedTicketsDepartments,
        ActivitiesSummary,
        UserActivities,
        ReactionTimeDays,
        ReactionTimeWeeks,
        ReactionTimeMonths,
        UserReactionTime,
        CurrentTicketsSummary,
        CurrentTicketsAssignees,
        CurrentTicketsCategories,
        CurrentTicketsPriorities,
        CurrentTicketsDepartments,
        SlaInClosedTicketsSummary,
        SlaInClosedTicketsDays,
        SlaInClosedTicketsWeeks,
        SlaInClosedTicketsMonths,
        SlaInClosedTicketsAssignees,
        SlaInClosedTicketsDepartments,
        SlaCourseSummary,
        SlaCourseDays,
        SlaCourseWeeks,
        SlaCourseMonths,
        SlaCourseAssignees,
        SlaCourseDepartments,
        SlaMetricOverRunByOverRunDate,
        SlaMetricOverRunByMetricClosedDate
    }
}
