/*
 * Builds the REST view of a stored report by reading its stored request and result JSON and
 * writing client-facing strings back out. Present copies the plain fields, then calls
 * GetReportParameters and after it GetReportResult, and both branch on ReportType. On the
 * parameter side the types fall into four families: each family reads RequestJson with its own
 * Parameters type, maps it through an injected IPresenter and serializes the result with
 * SerializeClean. On the result side, grouped report types hand ResultJson to one of nineteen
 * concrete result presenters, and every other type is round-tripped through IReportResult. The
 * class keeps only the readonly dependencies set in its constructor and holds no state between
 * calls.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports;
using Tallarel.Helpdesk.Reports.ActivitiesReport;
using Tallarel.Helpdesk.Reports.ClosedTicketsReport;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using Report = Tallarel.Helpdesk.RestModels.Resources.Report;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters
{
    /// <summary>
    /// Turns a stored report record into its REST form. The stored request and result JSON are
    /// re-serialized into client-facing strings chosen by report type.
    /// </summary>
    public class ReportPresenter : IPresenter<DomainModel.Reports.Report, Report>
    {
        /// <summary>
        /// One of four parameter presenters, all typed by IPresenter. It maps the activities
        /// Parameters read for the activity and reaction-time types into ActivityReportParameters.
        /// </summary>
        private readonly IPresenter<Reports.ActivitiesReport.Parameters, ActivityReportParameters> _activitiesPresenter;
        /// <summary>
        /// This field starts the result presenters. Each takes the raw ResultJson string and
        /// returns the string placed in Report.Result, and each serves one to three ReportType
        /// cases in GetReportResult.
        /// </summary>
        private readonly ClosedTicketByAssigneeResultPresenter _closedTicketByAssigneeResultPresenter;
        private readonly ClosedTicketByCategoryResultPresenter _closedTicketByCategoryResultPresenter;
        private readonly ClosedTicketByDepartmentResultPresenter _closedTicketByDepartmentResultPresenter;
        private readonly ClosedTicketByPriorityResultPresenter _closedTicketByPriorityResultPresenter;
        /// <summary>
        /// Maps the Parameters read for the seven ClosedTickets types, from the day, week and month
        /// groupings through the department grouping.
        /// </summary>
        private readonly IPresenter<Reports.ClosedTicketsReport.Parameters, ClosedTicketReportParameters> _closedTicketsPresenter;
        private readonly CurrentTicketByAssigneeResultPresenter _currentTicketByAssigneeResultPresenter;
        private readonly CurrentTicketByCategoryResultPresenter _currentTicketByCategoryResultPresenter;
        private readonly CurrentTicketByDepartmentResultPresenter _currentTicketByDepartmentResultPresenter;
        private readonly CurrentTicketByPriorityResultPresenter _currentTicketByPriorityResultPresenter;
        /// <summary>
        /// Maps the Parameters read for all five CurrentTickets types, the summary included.
        /// </summary>
        private readonly IPresenter<Reports.CurrentTicketReport.Parameters, CurrentTicketReportParameters> _currentTicketsPresenter;
        /// <summary>
        /// Both switches use this serializer. Deserialize reads RequestJson or ResultJson into a
        /// typed object, and SerializeClean turns the REST model or result back into the string
        /// sent to the client.
        /// </summary>
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly MetricCourseByAssigneeResultPresenter _metricCourseByAssigneeResultPresenter;
        private readonly MetricCourseByDateResultPresenter _metricCourseByDateResultPresenter;
        private readonly MetricCourseByDepartmentResultPresenter _metricCourseByDepartmentResultPresenter;
        private readonly MetricInClosedTicketsByAssigneeResultPresenter _metricInClosedTicketsByAssigneeResultPresenter;
        private readonly MetricInClosedTicketsByDateResultPresenter _metricInClosedTicketsByDateResultPresenter;
        private readonly MetricInClosedTicketsByDepartmentResultPresenter _metricInClosedTicketsByDepartmentResultPresenter;
        /// <summary>
        /// Whatever its name suggests, this presenter maps the request of all fourteen Sla report
        /// types: overrun, in-closed-tickets and course.
        /// </summary>
        private readonly IPresenter<Reports.ServiceLevelAgreementReports.Parameters, MetricOverRunParameters> _metricOverRunPresenter;
        private readonly MetricOverRunResultPresenter _metricOverRunResultPresenter;
        /// <summary>
        /// Each of the two summary result presenters handles exactly one type, SlaCourseSummary or
        /// SlaInClosedTicketsSummary. The by-date presenters each cover three types.
        /// </summary>
        private readonly SummaryMetricCourseResultPresenter _summaryMetricCourseResultPresenter;
        private readonly SummaryMetricInClosedTicketsResultPresenter _summaryMetricInClosedTicketsResultPresenter;
        /// <summary>
        /// The user activity and reaction-time result presenters serve only UserActivities and
        /// UserReactionTime. ActivitiesSummary and the ReactionTime day, week and month types get
        /// no presenter and fall to the default branch of GetReportResult.
        /// </summary>
        private readonly UserActivityResultPresenter _userActivityResultPresenter;
        private readonly UserReactionTimeResultPresenter _userReactionTimeResultPresenter;

        /// <summary>
        /// The result presenters are injected as concrete classes, while the parameter presenters
        /// come in through IPresenter. Both kinds must be registered in the container.
        /// </summary>
        public ReportPresenter(IJsonObjectSerializer jsonObjectSerializer,
            IPresenter<Reports.ClosedTicketsReport.Parameters, ClosedTicketReportParameters> closedTicketsPresenter,
            IPresenter<Reports.ActivitiesReport.Parameters, ActivityReportParameters> activitiesPresenter,
            IPresenter<Reports.CurrentTicketReport.Parameters, CurrentTicketReportParameters> currentTicketsPresenter,
            IPresenter<Reports.ServiceLevelAgreementReports.Parameters, MetricOverRunParameters> metricOverRunPresenter,
            ClosedTicketByAssigneeResultPresenter closedTicketByAssigneeResultPresenter,
            ClosedTicketByCategoryResultPresenter closedTicketByCategoryResultPresenter,
            ClosedTicketByPriorityResultPresenter closedTicketByPriorityResultPresenter,
            ClosedTicketByDepartmentResultPresenter closedTicketByDepartmentResultPresenter,
            CurrentTicketByAssigneeResultPresenter currentTicketByAssigneeResultPresenter,
            CurrentTicketByCategoryResultPresenter currentTicketByCategoryResultPresenter,
            CurrentTicketByPriorityResultPresenter currentTicketByPriorityResultPresenter,
            CurrentTicketByDepartmentResultPresenter currentTicketByDepartmentResultPresenter,
            UserActivityResultPresenter userActivityResultPresenter,
            UserReactionTimeResultPresenter userReactionTimeResultPresenter,
            MetricOverRunResultPresenter metricOverRunResultPresenter,
            SummaryMetricInClosedTicketsResultPresenter summaryMetricInClosedTicketsResultPresenter,
            MetricInClosedTicketsByDateResultPresenter metricInClosedTicketsByDateResultPresenter,
            MetricInClosedTicketsByDepartmentResultPresenter metricInClosedTicketsByDepartmentResultPresenter,
            MetricInClosedTicketsByAssigneeResultPresenter metricInClosedTicketsByAssigneeResultPresenter,
            SummaryMetricCourseResultPresenter summaryMetricCourseResultPresenter,
            MetricCourseByDateResultPresenter metricCourseByDateResultPresenter,
            MetricCourseByDepartmentResultPresenter metricCourseByDepartmentResultPresenter,
            MetricCourseByAssigneeResultPresenter metricCourseByAssigneeResultPresenter)
        {
            // Dependencies are stored as given and never swapped afterwards. A missing one is
            // noticed only when a report type that uses it is presented.
            _jsonObjectSerializer = jsonObjectSerializer;
            _closedTicketsPresenter = closedTicketsPresenter;
            _activitiesPresenter = activitiesPresenter;
            _currentTicketsPresenter = currentTicketsPresenter;
            _metricOverRunPresenter = metricOverRunPresenter;
            _userActivityResultPresenter = userActivityResultPresenter;
            _closedTicketByAssigneeResultPresenter = closedTicketByAssigneeResultPresenter;
            _closedTicketByCategoryResultPresenter = closedTicketByCategoryResultPresenter;
            _userReactionTimeResultPresenter = userReactionTimeResultPresenter;
            _closedTicketByPriorityResultPresenter = closedTicketByPriorityResultPresenter;
            _closedTicketByDepartmentResultPresenter = closedTicketByDepartmentResultPresenter;
            _currentTicketByAssigneeResultPresenter = currentTicketByAssigneeResultPresenter;
            _currentTicketByCategoryResultPresenter = currentTicketByCategoryResultPresenter;
            _currentTicketByPriorityResultPresenter = currentTicketByPriorityResultPresenter;
            _currentTicketByDepartmentResultPresenter = currentTicketByDepartmentResultPresenter;
            _metricOverRunResultPresenter = metricOverRunResultPresenter;
            _summaryMetricInClosedTicketsResultPresenter = summaryMetricInClosedTicketsResultPresenter;
            _metricInClosedTicketsByDateResultPresenter = metricInClosedTicketsByDateResultPresenter;
            _metricInClosedTicketsByDepartmentResultPresenter = metricInClosedTicketsByDepartmentResultPresenter;
            _metricInClosedTicketsByAssigneeResultPresenter = metricInClosedTicketsByAssigneeResultPresenter;
            _summaryMetricCourseResultPresenter = summaryMetricCourseResultPresenter;
            _metricCourseByDateResultPresenter = metricCourseByDateResultPresenter;
            _metricCourseByDepartmentResultPresenter = metricCourseByDepartmentResultPresenter;
            _metricCourseByAssigneeResultPresenter = metricCourseByAssigneeResultPresenter;
        }

        /// <summary>
        /// Object initializer members are evaluated in order, so GetReportParameters runs before
        /// GetReportResult. An unknown ReportType throws there before ResultJson is ever read.
        /// </summary>
        public Report Present(DomainModel.Reports.Report report)
        {
            // The checksum doubles as the public id of the report.
            return new Report
            {
                Id = report.CheckSum,
                ReportStatus = report.ReportStatus,
                ReportType = report.ReportType,
                Parameters = GetReportParameters(report),
                Result = GetReportResult(report),
                FinishDate = report.FinishDate
            };
        }

        /// <summary>
        /// Each report family saved its request as a different Parameters type. RequestJson must be
        /// read back with the type that matches the report type, then passed through that family's
        /// presenter.
        /// </summary>
        private string GetReportParameters(DomainModel.Reports.Report report)
        {
            // Every ReportType handled in GetReportResult also appears in one of these groups. Any
            // report that reaches the result switch has therefore already passed this one.
            switch (report.ReportType)
            {
                // Moving a type to another group changes how its stored requests are read.
                case ReportType.ClosedTicketsDays:
                case ReportType.ClosedTicketsWeeks:
                case ReportType.ClosedTicketsMonths:
                case ReportType.ClosedTicketsAssignees:
                case ReportType.ClosedTicketsCategories:
                case ReportType.ClosedTicketsPriorities:
                case ReportType.ClosedTicketsDepartments:
                    // A three-step chain for this family: read, map, write. A ClosedTicketsWeeks
                    // report reads RequestJson as ClosedTicketsReport.Parameters.
                    // _closedTicketsPresenter turns that into ClosedTicketReportParameters, and
                    // SerializeClean writes it as the string that goes into Report.Parameters.
                    return _jsonObjectSerializer.SerializeClean(_closedTicketsPresenter.Present(
                            _jsonObjectSerializer.Deserialize<Reports.ClosedTicketsReport.Parameters>(report.RequestJson)));

                // Activity reports and user reaction times share the activities parameter shape.
                case ReportType.ActivitiesSummary:
                case ReportType.UserActivities:
                case ReportType.ReactionTimeDays:
                case ReportType.ReactionTimeWeeks:
                case ReportType.ReactionTimeMonths:
                case ReportType.UserReactionTime:
                    return _jsonObjectSerializer.SerializeClean(_activitiesPresenter.Present(
                        _jsonObjectSerializer.Deserialize<Reports.ActivitiesReport.Parameters>(report.RequestJson)));

                // The five current-ticket types, summary included, read their request as
                // CurrentTicketReport.Parameters.
                case ReportType.CurrentTicketsSummary:
                case ReportType.CurrentTicketsAssignees:
                case ReportType.CurrentTicketsCategories:
                case ReportType.CurrentTicketsPriorities:
                case ReportType.CurrentTicketsDepartments:
                    return _jsonObjectSerializer.SerializeClean(_currentTicketsPresenter.Present(
                        _jsonObjectSerializer.Deserialize<Reports.CurrentTicketReport.Parameters>(report.RequestJson)));

                // Metric overrun and both summary-metric families share the
                // service-level-agreement parameter shape.
                case ReportType.SlaMetricOverRunByOverRunDate:
                case ReportType.SlaMetricOverRunByMetricClosedDate:
                case ReportType.SlaInClosedTicketsSummary:
                case ReportType.SlaInClosedTicketsDays:
                case ReportType.SlaInClosedTicketsWeeks:
                case ReportType.SlaInClosedTicketsMonths:
                case ReportType.SlaInClosedTicketsDepartments:
                case ReportType.SlaInClosedTicketsAssignees:
                case ReportType.SlaCourseSummary:
                case ReportType.SlaCourseDays:
                case ReportType.SlaCourseWeeks:
                case ReportType.SlaCourseMonths:
                case ReportType.SlaCourseDepartments:
                case ReportType.SlaCourseAssignees:
                    // For all fourteen Sla types the client receives a serialized
                    // MetricOverRunParameters, even for the course and in-closed-tickets families.
                    return _jsonObjectSerializer.SerializeClean(_metricOverRunPresenter.Present(
                        _jsonObjectSerializer.Deserialize<Reports.ServiceLevelAgreementReports.Parameters>(report.RequestJson)));
                // A new ReportType value must be added here, or presenting any report of that type
                // throws.
                default:
                    // The exception is raised without a parameter name or message, so the caller
                    // cannot see the offending ReportType from it.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Picks a result presenter that fills in user or department details where the result rows
        /// hold ids.
        /// </summary>
        private string GetReportResult(DomainModel.Reports.Report report)
        {
            // A missing result means the report has not produced output yet. This is passed on as
            // null rather than treated as an error.
            if (report.ResultJson == null)
            {
                // Only null takes this path. An empty string goes on to the switch and is handed
                // to a presenter or to Deserialize like any other value.
                return null;
            }

            // This switch is finer than the parameter switch. Only grouped types get a dedicated
            // presenter, while summary and per-period types of the closed, current, activity and
            // reaction-time families go to the default branch.
            switch (report.ReportType)
            {
                // The four closed-ticket groupings by assignee, category, priority and department
                // each have their own presenter. ClosedTicketsDays, ClosedTicketsWeeks and
                // ClosedTicketsMonths have no case here and reach the default.
                case ReportType.ClosedTicketsAssignees:
                    return _closedTicketByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.ClosedTicketsCategories:
                    return _closedTicketByCategoryResultPresenter.Present(report.ResultJson);
                case ReportType.ClosedTicketsPriorities:
                    return _closedTicketByPriorityResultPresenter.Present(report.ResultJson);
                case ReportType.ClosedTicketsDepartments:
                    return _closedTicketByDepartmentResultPresenter.Present(report.ResultJson);

                // Only the per-user activity and reaction-time types are enriched here.
                // ActivitiesSummary and the three ReactionTime period types use the default.
                case ReportType.UserActivities:
                    return _userActivityResultPresenter.Present(report.ResultJson);
                case ReportType.UserReactionTime:
                    return _userReactionTimeResultPresenter.Present(report.ResultJson);

                // Mirrors the closed-ticket block for the four current-ticket groupings.
                // CurrentTicketsSummary has no case here and is round-tripped by the default.
                case ReportType.CurrentTicketsAssignees:
                    return _currentTicketByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.CurrentTicketsCategories:
                    return _currentTicketByCategoryResultPresenter.Present(report.ResultJson);
                case ReportType.CurrentTicketsPriorities:
                    return _currentTicketByPriorityResultPresenter.Present(report.ResultJson);
                case ReportType.CurrentTicketsDepartments:
                    return _currentTicketByDepartmentResultPresenter.Present(report.ResultJson);


                // Both overrun reports share one result shape and one presenter.
                case ReportType.SlaMetricOverRunByOverRunDate:
                case ReportType.SlaMetricOverRunByMetricClosedDate:
                    return _metricOverRunResultPresenter.Present(report.ResultJson);

                // The summary result is passed on by a presenter of its own, separate from the
                // day, week and month presenter below.
                case ReportType.SlaInClosedTicketsSummary:
                    return _summaryMetricInClosedTicketsResultPresenter.Present(report.ResultJson);
                // Day, week and month groupings differ only in bucket size, so they share the date
                // presenter.
                case ReportType.SlaInClosedTicketsDays:
                case ReportType.SlaInClosedTicketsWeeks:
                case ReportType.SlaInClosedTicketsMonths:
                    return _metricInClosedTicketsByDateResultPresenter.Present(report.ResultJson);
                // Assignee and department groupings of the in-closed-tickets family each get a
                // separate presenter, unlike the three date groupings.
                case ReportType.SlaInClosedTicketsAssignees:
                    return _metricInClosedTicketsByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.SlaInClosedTicketsDepartments:
                    return _metricInClosedTicketsByDepartmentResultPresenter.Present(report.ResultJson);
                // The course family repeats the in-closed-tickets layout: one summary presenter,
                // one shared date presenter, and separate assignee and department presenters.
                case ReportType.SlaCourseSummary:
                    return _summaryMetricCourseResultPresenter.Present(report.ResultJson);
                case ReportType.SlaCourseDays:
                case ReportType.SlaCourseWeeks:
                case ReportType.SlaCourseMonths:
                    return _metricCourseByDateResultPresenter.Present(report.ResultJson);
                case ReportType.SlaCourseAssignees:
                    return _metricCourseByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.SlaCourseDepartments:
                    return _metricCourseByDepartmentResultPresenter.Present(report.ResultJson);
                // Types without a dedicated presenter are round-tripped as IReportResult with no
                // enrichment. The stored JSON must carry enough type information to deserialize
                // through the interface.
                default:
                    // Through Present, eight known types arrive here: the three ClosedTickets
                    // periods, ActivitiesSummary, the three ReactionTime periods and
                    // CurrentTicketsSummary. An unknown type never gets this far, because
                    // GetReportParameters has already thrown for it.
                    return _jsonObjectSerializer.SerializeClean(_jsonObjectSerializer.Deserialize<IReportResult>(report.ResultJson));
            }
        }
    }
}
