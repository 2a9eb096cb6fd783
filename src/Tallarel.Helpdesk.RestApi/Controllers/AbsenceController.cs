/*
 * Exposes absence endpoints for admins and agents: create, read by id, update, finish and delete.
 * Each write action hands the request to its own domain service and then commits once through the
 * shared unit of work. Create converts the incoming model to a domain Absence and presents that
 * same object back. Update first applies the route id, then converts the model to an
 * AbsenceUpdater. Agents face one extra rule on update: they may not change the extended ticket
 * access setting.
 */
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Absences;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Errors;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// Routes resolve to absences, absences/{id} and absences/{id}/finish, and the HTTP verb picks
    /// between the actions that share absences/{id}.
    /// </summary>
    [RoutePrefix("absences")]
    public class AbsenceController : ApiController
    {
        private readonly IAbsenceAddingService _absenceAddingService;
        private readonly IAbsenceFinishingService _absenceFinishingService;
        private readonly IAbsenceRemovalService _absenceRemovalService;

        /// <summary>
        /// Read only by GetById; all writes go through the services above.
        /// </summary>
        private readonly IAbsenceRepository _absenceRepository;

        private readonly IRestModelConverter<AbsenceUpdate, AbsenceUpdater> _absenceUpdateConverter;
        private readonly IAbsenceUpdatingService _absenceUpdatingService;
        private readonly IRestModelConverter<NewAbsence, Absence> _newAbsenceConverter;
        private readonly IPresenterFacade _presenter;
        /// <summary>
        /// SaveChanges is called once at the end of the create, delete, finish and update actions,
        /// after the service call returns; GetById never saves.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public AbsenceController(
            IAbsenceRepository absenceRepository,
            IAbsenceRemovalService absenceRemovalService,
            IAbsenceFinishingService absenceFinishingService,
            IRestModelConverter<NewAbsence,
            Absence> newAbsenceConverter,
            IAbsenceAddingService absenceAddingService,
            IRestModelConverter<AbsenceUpdate, AbsenceUpdater> absenceUpdateConverter,
            IAbsenceUpdatingService absenceUpdatingService,
            IPresenterFacade presenter,
            IUnitOfWork unitOfWork)
        {
            _absenceRepository = absenceRepository;
            _absenceRemovalService = absenceRemovalService;
            _absenceFinishingService = absenceFinishingService;
            _newAbsenceConverter = newAbsenceConverter;
            _absenceAddingService = absenceAddingService;
            _absenceUpdatingService = absenceUpdatingService;
            _absenceUpdateConverter = absenceUpdateConverter;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Every action in this controller carries the same Admin and Agent authorization.
        /// </summary>
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.Created, typeof(RestModels.Resources.Users.Absence), Description = "Object has been created")]
        public IHttpActionResult AddNewAbsence([FromBody] NewAbsenceByAdmin param)
        {
            NewAbsence model = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent).User.UserRoleHd ==
                                   UserRoleHd.Admin
                ? param
                : param;

            // The converted domain absence is the object later presented, so anything the adding
            // service or the save sets on it shows up in the 201 response.
            Absence absence = _newAbsenceConverter.Convert(model);

            _absenceAddingService.Add(absence);

            // Reached only if Add returns without throwing, so a failed add never gets to
            // SaveChanges.
            _unitOfWork.SaveChanges();

            Absence presentableAbsence = absence;
            var responseModel = _presenter.Present<Absence, RestModels.Resources.Users.Absence>(presentableAbsence);

            // Answers 201 Created with the presented body; no Location header is set here.
            return Content(HttpStatusCode.Created, responseModel);
        }

        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpDelete]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteAbsence([FromUri] GetItem<Guid> param)
        {
            // The id comes from the {id} route segment, bound into GetItem<Guid>.
            _absenceRemovalService.Remove(param.Id);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpPost]
        [Route("{id}/finish")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult FinishAbsence([FromUri] GetItem<Guid> param)
        {
            _absenceFinishingService.Finish(param.Id);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpGet]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Users.Absence))]
        public IHttpActionResult GetById([FromUri] GetItem<Guid> param)
        {
            // The repository result goes straight to the presenter, which maps the domain Absence
            // to the REST resource returned with 200.
            var presentableAbsence = _absenceRepository.Get(param.Id);
            var responseModel = _presenter.Present<Absence, RestModels.Resources.Users.Absence>(presentableAbsence);

            return Ok(responseModel);
        }

        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpPut]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateAbsence(
            [FromUri, Required] string id, [FromBodyAndUri] AbsenceUpdate updateModel)
        {
            // The caller's role decides whether the ticket-visibility guard below applies.
            var userRole = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent).User.UserRoleHd;

            if (userRole == UserRoleHd.Agent)
            {
                // Agents must leave ExtendedAccessToTickets unchanged. If its NeedsUpdate flag is
                // set, the lambda supplies the ArgumentException that rejects the request before
                // anything is converted or saved.
                Require.IsFalse(updateModel.ExtendedAccessToTickets.NeedsUpdate,
                    () => new ArgumentException<AbsenceUpdate>("Can't change ticket visibility settings!",
                        ExceptionType.Undefined)
                );
            }

            // The route id is written after binding, so it overrides any Id in the body and is the
            // one the converter and the updating service act on.
            updateModel.Id = id;

            AbsenceUpdater updater = _absenceUpdateConverter.Convert(updateModel);

            _absenceUpdatingService.Update(updater);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
