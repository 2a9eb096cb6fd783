/*
 * Exposes the service level agreement endpoints under the sla route: create an agreement, read one
 * or all as statistics, update it, and add, read or archive its metrics. Each write turns the
 * incoming REST model into a domain object through an injected converter and hands it to the
 * repository or the metric service. Every write action then calls SaveChanges on the shared unit
 * of work before it responds. Reads fetch from the repository and pass the domain object to the
 * presenter facade, which maps it to the REST resource. Every action requires the Admin role
 * except GetStats, which also admits Agent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using Metric = Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("sla")]
    public class ServiceLevelAgreementController : ApiController
    {
        private readonly IRestModelConverter<NewMetric, DomainModel.ServiceLevelAgreements.Metric> _metricConverter;
        private readonly IMetricService _metricService;
        private readonly IPresenterFacade _presenter;
        private readonly IRestModelConverter<NewServiceLevelAgreement, DomainModel.ServiceLevelAgreements.ServiceLevelAgreement> _slaConverter;
        private readonly IServiceLevelAgreementRepository _slaRepository;
        /// <summary>
        /// Used by both Update and AddMetrics. Each builds a ServiceLevelAgreementUpdate carrying
        /// the route id and lets the repository apply the converted updater.
        /// </summary>
        private readonly IRestModelConverter<ServiceLevelAgreementUpdate, ServiceLevelAgreementUpdater> _slaUpdateConverter;
        private readonly IUnitOfWork _unitOfWork;

        public ServiceLevelAgreementController(IUnitOfWork unitOfWork, IPresenterFacade presenter,
            IRestModelConverter<NewServiceLevelAgreement, DomainModel.ServiceLevelAgreements.ServiceLevelAgreement> slaConverter,
            IRestModelConverter<NewMetric, DomainModel.ServiceLevelAgreements.Metric> metricConverter,
            IRestModelConverter<ServiceLevelAgreementUpdate, ServiceLevelAgreementUpdater> slaUpdateConverter,
            IServiceLevelAgreementRepository slaRepository, IMetricService metricService)
        {
            _unitOfWork = unitOfWork;
            _presenter = presenter;
            _slaConverter = slaConverter;
            _metricConverter = metricConverter;
            _slaUpdateConverter = slaUpdateConverter;
            _slaRepository = slaRepository;
            _metricService = metricService;
        }

        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.Created, typeof (ServiceLevelAgreement))]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult AddNewServiceLevelAgreement([FromBody] NewServiceLevelAgreement newServiceLevelAgreementModel)
        {
            // The converter builds the domain agreement, and it is added and committed before
            // presenting. If the save throws, no 201 response is built.
            var serviceLevelAgreement = _slaConverter.Convert(newServiceLevelAgreementModel);
            _slaRepository.Add(serviceLevelAgreement);
            _unitOfWork.SaveChanges();

            // The body is the presenter's mapping of the same domain instance that was just saved,
            // returned with status 201 Created.
            var resultResource = _presenter.Present<DomainModel.ServiceLevelAgreements.ServiceLevelAgreement, ServiceLevelAgreement>(serviceLevelAgreement);
            return Content(HttpStatusCode.Created, resultResource);
        }

        [HttpPost]
        [Route("{id}/metrics/archive")]
        [SwaggerResponse(HttpStatusCode.OK, null)]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult Archive([FromUri] GetItem<Guid> pKey)
        {
            // The id bound from the route into pKey is passed to the metric service's Archive, and
            // the reply is a bare 200 OK with no body.
            _metricService.Archive(pKey.Id);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.OK);
        }

        [HttpGet]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof (ServiceLevelAgreement))]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult GetById([FromUri] GetItem<Guid> pKey)
        {
            var sla = _slaRepository.Get(pKey.Id);
            var resource = _presenter.Present<DomainModel.ServiceLevelAgreements.ServiceLevelAgreement, ServiceLevelAgreement>(sla);
            return Ok(resource);
        }

        [HttpGet]
        [Route("{slaId}/metrics/{metricId}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof (Metric))]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult GetMetric(Guid slaId, Guid metricId)
        {
            // Single throws if the agreement has no metric with metricId, or more than one. An
            // unknown metric id therefore never yields an empty result.
            var metric = _slaRepository.Get(slaId).Metrics.Single(m => m.Id.Equals(metricId));
            var resource = _presenter.Present<DomainModel.ServiceLevelAgreements.Metric, Metric>(metric);
            return Ok(resource);
        }

        [HttpPost]
        [Route("{id}/metrics")]
        [SwaggerResponse(HttpStatusCode.Created, typeof (Metric))]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult AddMetrics([FromUri] Guid id, [FromBody] NewMetric newMetricModel)
        {
            var metric = _metricConverter.Convert(newMetricModel);
            // The new metric is added to the agreement named by the route id. Afterwards the same
            // request model is reused as an agreement update.
            _metricService.Add(id, metric);

            // NewMetric is assigned to a ServiceLevelAgreementUpdate variable, so any agreement
            // fields the metric request carries go through the same update converter that Update
            // uses. Setting the route id makes the updater target this agreement.
            ServiceLevelAgreementUpdate serviceLevelAgreementModel = newMetricModel;
            serviceLevelAgreementModel.Id = id;
            var serviceLevelAgreementUpdater = _slaUpdateConverter.Convert(serviceLevelAgreementModel);
            _slaRepository.Update(serviceLevelAgreementUpdater);
            // One SaveChanges call follows both the metric addition and the agreement update.
            _unitOfWork.SaveChanges();

            var resultResponse = _presenter.Present<DomainModel.ServiceLevelAgreements.Metric, Metric>(metric);
            return Content(HttpStatusCode.Created, resultResponse);
        }

        [HttpGet]
        [Route("stats")]
        [SwaggerResponse(HttpStatusCode.OK, typeof (ServiceLevelAgreementStats))]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        public IHttpActionResult GetStats()
        {
            // All agreements are handed to the presenter as an IQueryable, and it maps the whole
            // set to a single ServiceLevelAgreementStats resource.
            var serviceLevelAgreements = _slaRepository.GetAll();
            var resource = _presenter.Present<IQueryable<DomainModel.ServiceLevelAgreements.ServiceLevelAgreement>, ServiceLevelAgreementStats>(serviceLevelAgreements);
            return Ok(resource);
        }

        [HttpPut]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.OK, null)]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult Update([FromUri] [Required] Guid id, [FromBodyAndUri] ServiceLevelAgreementUpdate slaUpdateModel)
        {
            // The route id overwrites any Id that binding took from the body or URI, so the update
            // always targets the agreement in the path.
            slaUpdateModel.Id = id;
            var serviceLevelAgreementUpdater = _slaUpdateConverter.Convert(slaUpdateModel);
            _slaRepository.Update(serviceLevelAgreementUpdater);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.OK);
        }
    }
}
