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
        private readonly IPresenter<Reports.ActivitiesReport.Parameters, ActivityReportParameters> _activitiesPresenter;
        private readonly ClosedTicketByAssigneeResultPresenter _closedTicketByAssigneeResultPresenter;
        private readonly ClosedTicketByCategoryResultPresenter _closedTicketByCategoryResultPresenter;
        private readonly ClosedTicketByDepartmentResultPresenter _closedTicketByDepartmentResultPresenter;
        private readonly ClosedTicketByPriorityResultPresenter _closedTicketByPriorityResultPresenter;
        private readonly IPresenter<Reports.ClosedTicketsReport.Parameters, ClosedTicketReportParameters> _closedTicketsPresenter;
        private readonly CurrentTicketByAssigneeResultPresenter _currentTicketByAssigneeResultPresenter;
        private readonly CurrentTicketByCategoryResultPresenter _currentTicketByCategoryResultPresenter;
        private readonly CurrentTicketByDepartmentResultPresenter _currentTicketByDepartmentResultPresenter;
        private readonly CurrentTicketByPriorityResultPresenter _currentTicketByPriorityResultPresenter;
        private readonly IPresenter<Reports.CurrentTicketReport.Parameters, CurrentTicketReportParameters> _currentTicketsPresenter;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly MetricCourseByAssigneeResultPresenter _metricCourseByAssigneeResultPresenter;
        private readonly MetricCourseByDateResultPresenter _metricCourseByDateResultPresenter;
        private readonly MetricCourseByDepartmentResultPresenter _metricCourseByDepartmentResultPresenter;
        private readonly MetricInClosedTicketsByAssigneeResultPresenter _metricInClosedTicketsByAssigneeResultPresenter;
        private readonly MetricInClosedTicketsByDateResultPresenter _metricInClosedTicketsByDateResultPresenter;
        private readonly MetricInClosedTicketsByDepartmentResultPresenter _metricInClosedTicketsByDepartmentResultPresenter;
        private readonly IPresenter<Reports.ServiceLevelAgreementReports.Parameters, MetricOverRunParameters> _metricOverRunPresenter;
        private readonly MetricOverRunResultPresenter _metricOverRunResultPresenter;
        private readonly SummaryMetricCourseResultPresenter _summaryMetricCourseResultPresenter;
        private readonly SummaryMetricInClosedTicketsResultPresenter _summaryMetricInClosedTicketsResultPresenter;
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
            switch (report.ReportType)
            {
                // CurrentTickets_ByAssignee and Activities_Summary sit in this group, so they are
                // read as closed-ticket parameters. Moving a type to another group changes how its
                // stored requests are read.
                case ReportType.ClosedTickets_InCategories:
                case ReportType.ClosedTickets_InDepartments:
                case ReportType.ClosedTickets_InPriorities:
                case ReportType.ClosedTickets_OnlyTotalNumber:
                case ReportType.ClosedTickets_ByAssignees:
                case ReportType.CurrentTickets_ByAssignee:
                case ReportType.Activities_Summary:
                    return _jsonObjectSerializer.SerializeClean(_closedTicketsPresenter.Present(
                            _jsonObjectSerializer.Deserialize<Reports.ClosedTicketsReport.Parameters>(report.RequestJson)));

                // Activity reports and user reaction times share the activities parameter shape.
                case ReportType.Activities_ByUser:
                case ReportType.UserReactionTimes_ByAssignee:
                case ReportType.UserActivity_Course:
                case ReportType.UserActivity_ByDay:
                case ReportType.UserActivity_ByWeek:
                case ReportType.UserActivity_ByMonth:
                    return _jsonObjectSerializer.SerializeClean(_activitiesPresenter.Present(
                        _jsonObjectSerializer.Deserialize<Reports.ActivitiesReport.Parameters>(report.RequestJson)));

                case ReportType.CurrentTickets_Amount_InCategories:
                case ReportType.CurrentTickets_Amount_InDepartments:
                case ReportType.CurrentTickets_Amount_InPriorities:
                case ReportType.CurrentTickets_Amount_ByAssignees:
                case ReportType.CurrentTickets_Amount_OnlyTotalNumber:
                    return _jsonObjectSerializer.SerializeClean(_currentTicketsPresenter.Present(
                        _jsonObjectSerializer.Deserialize<Reports.CurrentTicketReport.Parameters>(report.RequestJson)));

                // Metric overrun and both summary-metric families share the
                // service-level-agreement parameter shape.
                case ReportType.MetricOverRun_ByDepartments:
                case ReportType.MetricOverRun_ByAssignees:
                case ReportType.SummaryMetricInClosedTickets_Summary:
                case ReportType.SummaryMetricInClosedTickets_ByDay:
                case ReportType.SummaryMetricInClosedTickets_ByWeek:
                case ReportType.SummaryMetricInClosedTickets_ByMonth:
                case ReportType.SummaryMetricInClosedTickets_ByDepartments:
                case ReportType.SummaryMetricInClosedTickets_ByAssignees:
                case ReportType.SummaryMetricCourse_Summary:
                case ReportType.SummaryMetricCourse_ByDay:
                case ReportType.SummaryMetricCourse_ByWeek:
                case ReportType.SummaryMetricCourse_ByMonth:
                case ReportType.SummaryMetricCourse_ByDepartments:
                case ReportType.SummaryMetricCourse_ByAssignees:
                    return _jsonObjectSerializer.SerializeClean(_metricOverRunPresenter.Present(
                        _jsonObjectSerializer.Deserialize<Reports.ServiceLevelAgreementReports.Parameters>(report.RequestJson)));
                // A new ReportType value must be added here, or presenting any report of that type
                // throws.
                default:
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
                return null;
            }

            switch (report.ReportType)
            {
                case ReportType.ClosedTickets_ByAssignees:
                    return _closedTicketByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.ClosedTickets_InCategories:
                    return _closedTicketByCategoryResultPresenter.Present(report.ResultJson);
                case ReportType.ClosedTickets_InPriorities:
                    return _closedTicketByPriorityResultPresenter.Present(report.ResultJson);
                case ReportType.ClosedTickets_InDepartments:
                    return _closedTicketByDepartmentResultPresenter.Present(report.ResultJson);

                case ReportType.UserActivity_Course:
                    return _userActivityResultPresenter.Present(report.ResultJson);
                case ReportType.UserReactionTimes_ByAssignee:
                    return _userReactionTimeResultPresenter.Present(report.ResultJson);

                case ReportType.CurrentTickets_Amount_ByAssignees:
                    return _currentTicketByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.CurrentTickets_Amount_InCategories:
                    return _currentTicketByCategoryResultPresenter.Present(report.ResultJson);
                case ReportType.CurrentTickets_Amount_InPriorities:
                    return _currentTicketByPriorityResultPresenter.Present(report.ResultJson);
                case ReportType.CurrentTickets_Amount_InDepartments:
                    return _currentTicketByDepartmentResultPresenter.Present(report.ResultJson);


                // Both overrun groupings share one result shape and one presenter.
                case ReportType.MetricOverRun_ByDepartments:
                case ReportType.MetricOverRun_ByAssignees:
                    return _metricOverRunResultPresenter.Present(report.ResultJson);

                case ReportType.SummaryMetricInClosedTickets_Summary:
                    return _summaryMetricInClosedTicketsResultPresenter.Present(report.ResultJson);
                // Day, week and month groupings differ only in bucket size, so they share the date
                // presenter.
                case ReportType.SummaryMetricInClosedTickets_ByDay:
                case ReportType.SummaryMetricInClosedTickets_ByWeek:
                case ReportType.SummaryMetricInClosedTickets_ByMonth:
                    return _metricInClosedTicketsByDateResultPresenter.Present(report.ResultJson);
                case ReportType.SummaryMetricInClosedTickets_ByAssignees:
                    return _metricInClosedTicketsByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.SummaryMetricInClosedTickets_ByDepartments:
                    return _metricInClosedTicketsByDepartmentResultPresenter.Present(report.ResultJson);
                case ReportType.SummaryMetricCourse_Summary:
                    return _summaryMetricCourseResultPresenter.Present(report.ResultJson);
                case ReportType.SummaryMetricCourse_ByDay:
                case ReportType.SummaryMetricCourse_ByWeek:
                case ReportType.SummaryMetricCourse_ByMonth:
                    return _metricCourseByDateResultPresenter.Present(report.ResultJson);
                case ReportType.SummaryMetricCourse_ByAssignees:
                    return _metricCourseByAssigneeResultPresenter.Present(report.ResultJson);
                case ReportType.SummaryMetricCourse_ByDepartments:
                    return _metricCourseByDepartmentResultPresenter.Present(report.ResultJson);
                // Types without a dedicated presenter are round-tripped as IReportResult with no
                // enrichment. The stored JSON must carry enough type information to deserialize
                // through the interface.
                default:
                    return _jsonObjectSerializer.SerializeClean(_jsonObjectSerializer.Deserialize<IReportResult>(report.ResultJson));
            }
        }
    }
}
