/*
 * Exposes Admin-only endpoints to create, read, update and delete free work days for the
 * service-level agreement calendar. Each write converts the incoming REST model to a domain object
 * or an updater. It hands that to the repository or the removing service, then commits through the
 * shared unit of work as the last step before responding. Reads fetch the entity from the
 * repository and map it to the REST resource through the presenter facade.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;
using Tallarel.Helpdesk.Application.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Binders;
using NSwag.Annotations;
using FreeWorkDay = Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.FreeWorkDay;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("free-work-days")]
    public class FreeWorkDaysController : ApiController
    {
        /// <summary>
        /// Maps the incoming NewFreeWorkDay body to a domain FreeWorkDay before it is added.
        /// </summary>
        private readonly IRestModelConverter<NewFreeWorkDay, DomainModel.ServiceAgreementCalendar.FreeWorkDay> _freeWorkDayConverter;
        private readonly IFreeWorkDaysRemovingService _freeWorkDaysRemovingService;
        private readonly IFreeWorkDaysRepository _freeWorkDaysRepository;
        /// <summary>
        /// Builds a FreeWorkDayUpdater from the update body, which the repository then applies.
        /// </summary>
        private readonly IRestModelConverter<FreeWorkDayUpdate, FreeWorkDayUpdater> _freeWorkDayUpdateConverter;
        private readonly IPresenterFacade _presenter;
        private readonly IUnitOfWork _unitOfWork;

        public FreeWorkDaysController(
            IUnitOfWork unitOfWork,
            IPresenterFacade presenter,
            IRestModelConverter<NewFreeWorkDay, DomainModel.ServiceAgreementCalendar.FreeWorkDay> freeWorkDayConverter,
            IRestModelConverter<FreeWorkDayUpdate, FreeWorkDayUpdater> freeWorkDayUpdateConverter,
            IFreeWorkDaysRepository freeWorkDaysRepository,
            IFreeWorkDaysRemovingService freeWorkDaysRemovingService)
        {
            _unitOfWork = unitOfWork;
            _presenter = presenter;
            _freeWorkDayConverter = freeWorkDayConverter;
            _freeWorkDayUpdateConverter = freeWorkDayUpdateConverter;
            _freeWorkDaysRepository = freeWorkDaysRepository;
            _freeWorkDaysRemovingService = freeWorkDaysRemovingService;
        }

        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(FreeWorkDay))]
        public IHttpActionResult AddNewFreeWorkDay([FromBody] NewFreeWorkDay newFreeWorkDayModel)
        {
            var freeWorkDay = _freeWorkDayConverter.Convert(newFreeWorkDayModel);

            _freeWorkDaysRepository.Add(freeWorkDay);

            // The commit comes before presenting, so if saving throws, no 201 and no resource are
            // sent.
            _unitOfWork.SaveChanges();

            var resource = _presenter.Present<DomainModel.ServiceAgreementCalendar.FreeWorkDay, FreeWorkDay>(freeWorkDay);
            // Returns 201 with the body, as the Swagger attribute declares.
            return Content(HttpStatusCode.Created, resource);
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteFreeWorkDay([FromUri] GetItem<Guid> getItem)
        {
            // Deletion goes through the removing service rather than the repository and is then
            // committed. The response is 204 with no body.
            _freeWorkDaysRemovingService.Remove(getItem.Id);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(FreeWorkDay))]
        public IHttpActionResult GetById([FromUri] GetItem<Guid> getItem)
        {
            var freeWorkDay = _freeWorkDaysRepository.Get(getItem.Id);

            // The domain entity from the repository is mapped to the REST FreeWorkDay shape by the
            // presenter facade.
            var resource = _presenter.Present<DomainModel.ServiceAgreementCalendar.FreeWorkDay, FreeWorkDay>(freeWorkDay);

            return Ok(resource);
        }

        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateFreeWorkDay([FromUri][Required] string id, [FromBodyAndUri] FreeWorkDayUpdate updateFreeWorkDayModel)
        {
            // The id from the route overwrites any Id the bound body carried, so the URL decides
            // which free work day is updated.
            updateFreeWorkDayModel.Id = id;

            var freeWorkDayUpdater = _freeWorkDayUpdateConverter.Convert(updateFreeWorkDayModel);

            // The updater goes to the repository and is committed only afterwards; the client gets
            // 204 with no body.
            _freeWorkDaysRepository.Update(freeWorkDayUpdater);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
