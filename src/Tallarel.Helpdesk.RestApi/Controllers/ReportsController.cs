/*
 * Exposes helpdesk reports over HTTP under the reports route: clients create a report of a given
 * kind, read one by id, or delete one. Each create action reads a REST parameter model from the
 * body and turns it into domain parameters with its own injected converter. It then asks the
 * reports application service to demand the report, awaits the unit of work save, and answers 201
 * with the domain report mapped through the presenter. Reads go straight to the report repository,
 * while deletes go through the application service and then the same save. Every action carries
 * the admin authorization attribute.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Reports;
using Tallarel.Helpdesk.Reports.ActivitiesReport;
using Tallarel.Helpdesk.Reports.ClosedTicketsReport;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Resources.Reports;
using Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// Every route below is relative to this prefix; GET and DELETE share the {id} template and are
    /// told apart only by HTTP verb.
    /// </summary>
    [RoutePrefix("reports")]
    public class ReportsController : ApiController
    {
        /// <summary>
        /// Three SLA converters (this one, the course one and the over-run one) start from
        /// different REST models but all produce the same ServiceLevelAgreementReports.Parameters
        /// type, so each is a distinct closed generic that is resolved by its source type.
        /// </summary>
        private readonly IRestModelConverter<MetricInClosedTicketsReportParameters, Reports.ServiceLevelAgreementReports.Parameters>
            _closedMetricConverter;

        private readonly IRestModelConverter<ClosedTicketParameters, Reports.ClosedTicketsReport.Parameters>
            _closedTicketsConverter;

        private readonly IRestModelConverter<MetricCourseReportParameters, Reports.ServiceLevelAgreementReports.Parameters> _courseMetricConverter;
        private readonly IRestModelConverter<CurrentTicketParameters, Reports.CurrentTicketReport.Parameters>
            _currentTicketConverter;

        private readonly IRestModelConverter<MetricsOverRunReportParameters, Reports.ServiceLevelAgreementReports.Parameters> _metricOverRunConverter;
        private readonly IPresenterFacade _presenter;
        /// <summary>
        /// Used only by GetById for reads; creating and deleting go through the application service
        /// instead.
        /// </summary>
        private readonly Reports.IReportRepository _reportRepository;
        /// <summary>
        /// Creates and removes reports; every call to it in this controller is followed by an
        /// awaited save on the unit of work.
        /// </summary>
        private readonly IReportsApplicationService _reportsApplicationService;
        private readonly IRestModelConverter<TicketActivityParameters, Reports.ActivitiesReport.Parameters>
            _ticketActivitiesConverter;

        /// <summary>
        /// Saved once per write action, after the application service call; GetById never touches
        /// it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Dependencies are injected and stored as they are; the controller keeps no state of its
        /// own beyond these references.
        /// </summary>
        public ReportsController(IReportsApplicationService reportsApplicationService,
            Reports.IReportRepository reportRepository,
            IRestModelConverter<ClosedTicketParameters, Reports.ClosedTicketsReport.Parameters> closedTicketsConverter,
            IRestModelConverter<TicketActivityParameters, Reports.ActivitiesReport.Parameters> ticketActivitiesConverter,
            IRestModelConverter<CurrentTicketParameters, Reports.CurrentTicketReport.Parameters> currentTicketConverter,
            IRestModelConverter<MetricsOverRunReportParameters, Reports.ServiceLevelAgreementReports.Parameters> metricOverRunConverter,
            IRestModelConverter<MetricInClosedTicketsReportParameters, Reports.ServiceLevelAgreementReports.Parameters> closedMetricConverter,
            IRestModelConverter<MetricCourseReportParameters, Reports.ServiceLevelAgreementReports.Parameters> courseMetricConverter,
            IPresenterFacade presenter, IUnitOfWork unitOfWork)
        {
            _reportsApplicationService = reportsApplicationService;
            _reportRepository = reportRepository;
            _closedTicketsConverter = closedTicketsConverter;
            _ticketActivitiesConverter = ticketActivitiesConverter;
            _currentTicketConverter = currentTicketConverter;
            _metricOverRunConverter = metricOverRunConverter;
            _closedMetricConverter = closedMetricConverter;
            _courseMetricConverter = courseMetricConverter;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Deletes by the string id bound from the URI, restricted to admins, and answers 204 with
        /// no body.
        /// </summary>
        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public async Task<IHttpActionResult> DeleteReport([FromUri] GetItem<string> param)
        {
            // Remove is called synchronously; the removal is written by the save below, and if
            // that save throws, the 204 is never returned.
            _reportsApplicationService.Remove(param.Id);
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPost]
        [Route("activities")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Report))]
        [SwaggerVariantResponse("Data generated by ActivitiesSummary report",
            typeof(ActivitySummaryResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by UserActivities report",
            typeof(UserActivityResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ReactionTimeDays report",
            typeof(ActivityReactionTimeResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ReactionTimeWeeks report",
            typeof(ActivityReactionTimeResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ReactionTimeMonths report",
            typeof(ActivityReactionTimeResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by UserReactionTime report",
            typeof(ActivityReactionTimeResult), HttpStatusCode.Created)]
        public async Task<IHttpActionResult> PostActivitiesReport([FromBody] TicketActivityParameters queryParameters)
        {
            // The converter maps the REST model to the domain activities Parameters; the variant
            // attributes above document the data shapes a created Report can carry, and several
            // kinds share ActivityReactionTimeResult.
            var reportParameters = _ticketActivitiesConverter.Convert(queryParameters);
            // DemandReportForActivities returns the domain report synchronously; the awaited save
            // comes before the response, so a failing save surfaces as an error instead of a 201.
            var report = _reportsApplicationService.DemandReportForActivities(reportParameters);
            await _unitOfWork.SaveChangesAsync();

            // Content with Created sends status 201 and the presented body but sets no Location
            // header, unlike CreatedAtRoute.
            return Content(HttpStatusCode.Created, _presenter.Present<DomainModel.Reports.Report, Report>(report));
        }

        /// <summary>
        /// Read-only lookup by id: no application service call, no save, and the action is
        /// synchronous.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Report))]
        public IHttpActionResult GetById([FromUri] GetItem<string> param)
        {
            // The repository result goes straight to the presenter; this action adds no not-found
            // handling of its own, so a missing id is left to the repository and presenter.
            var report = _reportRepository.Get(param.Id);
            return Ok(_presenter.Present<DomainModel.Reports.Report, Report>(report));
        }

        // CLOSED TICKETS
        [HttpPost]
        [Route("closed-tickets")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Report))]
        [SwaggerVariantResponse("Data generated by ClosedTicketsDays report",
            typeof(ClosedTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ClosedTicketsWeeks report",
            typeof(ClosedTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ClosedTicketsMonths report",
            typeof(ClosedTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ClosedTicketsAssignees report",
            typeof(ExtendClosedTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ClosedTicketsCategories report",
            typeof(ClosedTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ClosedTicketsPriorities report",
            typeof(ClosedTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by ClosedTicketsDepartments report",
            typeof(ExtendClosedTicketResult), HttpStatusCode.Created)]
        public async Task<IHttpActionResult> PostClosedTicketsReport(
            [FromBody] ClosedTicketParameters queryParameters)
        {
            // Same convert, demand, save, present sequence as the activities action, using the
            // closed-tickets converter and service method; the assignee and department variants
            // return the extended result type.
            var reportParameters = _closedTicketsConverter.Convert(queryParameters);
            var report = _reportsApplicationService.DemandReportForClosedTickets(reportParameters);
            await _unitOfWork.SaveChangesAsync();

            return Content(HttpStatusCode.Created, _presenter.Present<DomainModel.Reports.Report, Report>(report));
        }

        // CURRENT TICKETS
        [HttpPost]
        [Route("current-tickets")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Report))]
        [SwaggerVariantResponse("Data generated by CurrentTicketsAssignees report",
            typeof(ExtendCurrentTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by CurrentTicketsDepartments report",
            typeof(ExtendCurrentTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by CurrentTicketsCategories report",
            typeof(CurrentTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by CurrentTicketsPriorities report",
            typeof(CurrentTicketResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by CurrentTicketsSummary report",
            typeof(CurrentTicketSummaryResult), HttpStatusCode.Created)]
        public async Task<IHttpActionResult> CurrentTicketsReport(
            [FromBody] CurrentTicketParameters queryParameters)
        {
            // Same sequence with the current-ticket converter; the summary variant has its own
            // CurrentTicketSummaryResult shape.
            var reportParameters = _currentTicketConverter.Convert(queryParameters);
            var report = _reportsApplicationService.DemandReportForCurrentTickets(reportParameters);
            await _unitOfWork.SaveChangesAsync();

            return Content(HttpStatusCode.Created, _presenter.Present<DomainModel.Reports.Report, Report>(report));
        }

        [HttpPost]
        [Route("sla/metric-over-run")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Report))]
        [SwaggerVariantResponse("Data generated by SlaMetricOverRunByOverRunDate report",
            typeof(MetricOverRunResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaMetricOverRunByMetricClosedDate report",
            typeof(MetricOverRunResult), HttpStatusCode.Created)]
        public async Task<IHttpActionResult> MetricsOverRunReport(
            [FromBody] MetricsOverRunReportParameters queryParameters)
        {
            // The over-run converter yields the shared SLA Parameters type, which
            // DemandReportForMetricOverRun receives; both documented variants return
            // MetricOverRunResult.
            var reportParameters = _metricOverRunConverter.Convert(queryParameters);
            var report = _reportsApplicationService.DemandReportForMetricOverRun(reportParameters);
            await _unitOfWork.SaveChangesAsync();

            return Content(HttpStatusCode.Created, _presenter.Present<DomainModel.Reports.Report, Report>(report));
        }

        [HttpPost]
        [Route("sla/metric-in-closed-tickets")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Report))]
        [SwaggerVariantResponse("Data generated by SlaInClosedTicketsSummary report",
            typeof(SummaryMetricsInClosedTicketsResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaInClosedTicketsDays report",
            typeof(MetricsInClosedTicketsResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaInClosedTicketsWeeks report",
            typeof(MetricsInClosedTicketsResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaInClosedTicketsMonths report",
            typeof(MetricsInClosedTicketsResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaInClosedTicketsAssignees report",
            typeof(ExtendMetricsInClosedTicketsResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaInClosedTicketsDepartments report",
            typeof(ExtendMetricsInClosedTicketsResult), HttpStatusCode.Created)]
        public async Task<IHttpActionResult> MetricInClosedTicketsReport(
            [FromBody] MetricInClosedTicketsReportParameters queryParameters)
        {
            // Converts with the closed-metric converter; the service method is named
            // DemandReportForMetricsClosedInTickets rather than after the route, which matters
            // when tracing calls.
            var reportParameters = _closedMetricConverter.Convert(queryParameters);
            var report = _reportsApplicationService.DemandReportForMetricsClosedInTickets(reportParameters);
            await _unitOfWork.SaveChangesAsync();

            return Content(HttpStatusCode.Created, _presenter.Present<DomainModel.Reports.Report, Report>(report));
        }

        [HttpPost]
        [Route("sla/metric-course")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Report))]
        [SwaggerVariantResponse("Data generated by SlaCourseSummary report",
            typeof(SummaryMetricCourseResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaCourseDays report",
            typeof(MetricCourseResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaCourseWeeks report",
            typeof(MetricCourseResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaCourseMonths report",
            typeof(MetricCourseResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaCourseAssignees report",
            typeof(ExtendMetricCourseResult), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Data generated by SlaCourseDepartments report",
            typeof(ExtendMetricCourseResult), HttpStatusCode.Created)]
        public async Task<IHttpActionResult> MetricCourseReport(
            [FromBody] MetricCourseReportParameters queryParameters)
        {
            // Last SLA action, same shape: the course converter feeds DemandReportForMetricCourse,
            // then the save and a 201 with the presented report.
            var reportParameters = _courseMetricConverter.Convert(queryParameters);
            var report = _reportsApplicationService.DemandReportForMetricCourse(reportParameters);
            await _unitOfWork.SaveChangesAsync();

            return Content(HttpStatusCode.Created, _presenter.Present<DomainModel.Reports.Report, Report>(report));
        }
    }
}
