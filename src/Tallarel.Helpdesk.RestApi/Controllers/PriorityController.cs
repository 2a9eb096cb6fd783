/*
 * Manages helpdesk priorities over HTTP: create, read, usage check, ordering, choosing the
 * default, update and delete. Reads need any caller passing TallarelAuthorize, while everything
 * that changes data or reports usage is Admin only. Create, ordering and removal go through
 * dedicated services; lookup, default selection and update go to the repository, and results are
 * mapped to REST models through the generic presenter facade. Only SetDefaultPriority,
 * UpdatePriority and RemovePriority call SaveChanges on the unit of work here, and create and both
 * ordering actions have no commit in the controller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Priorities;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Models.Priorities;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("priorities")]
    public class PriorityController : ApiController
    {
        /// <summary>
        /// This is a generic mapper, and each call names the source and target types, as in GetById
        /// and GetUsages.
        /// </summary>
        private readonly IPresenterFacade _presenter;

        private readonly IPriorityAddingService _priorityAddingService;

        private readonly IPriorityOrderingService _priorityOrderingService;

        private readonly IPriorityRemovalService _priorityRemovalService;
        private readonly IPriorityRepository _priorityRepository;

        private readonly IPriorityUsagesService _priorityUsagesService;

        private readonly IUnitOfWork _unitOfWork;

        public PriorityController(IPriorityRepository priorityRepository,
                                  IPriorityRemovalService priorityRemovalService,
                                  IPriorityAddingService priorityAddingService,
                                  IPriorityOrderingService priorityOrderingService,
                                  IPriorityUsagesService priorityUsagesService,
                                  IPresenterFacade presenter,
                                  IUnitOfWork unitOfWork)
        {
            _priorityRepository = priorityRepository;
            _priorityRemovalService = priorityRemovalService;
            _priorityAddingService = priorityAddingService;
            _priorityOrderingService = priorityOrderingService;
            _priorityUsagesService = priorityUsagesService;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
        }

        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Core.Domain.Model.Rest.GetItem<Guid>), Description = "Object has been created")]
        public IHttpActionResult AddPriority([FromBody] AddPriorityModel model)
        {
            // Only the name comes from the request. The adding service builds the priority, and
            // its Id is returned with 201.
            var priority = _priorityAddingService.AddPriority(model.Name);

            return Content(HttpStatusCode.Created, new Core.Domain.Model.Rest.GetItem<Guid> { Id = priority.Id });
        }

        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Priorities.Priority))]
        public IHttpActionResult GetById([FromUri] Core.Domain.Model.Rest.GetItem<Guid> param)
        {
            var data = _priorityRepository.Get(param.Id);

            // The facade needs explicit type arguments because it is not bound to one model pair.
            var result = _presenter.Present<DomainModel.Priority, RestModels.Resources.Priorities.Priority>(data);

            return Ok(result);
        }

        [HttpGet]
        [Route("{id}/usages")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Priorities.PriorityUsage))]
        public IHttpActionResult GetUsages([FromUri] Core.Domain.Model.Rest.GetItem<Guid> param)
        {
            // The usage report comes from a service and is mapped from the application
            // PriorityUsage type to the REST type of the same name.
            var data = _priorityUsagesService.CheckUsage(param.Id);

            var result = _presenter.Present<Application.Priorities.PriorityUsage, RestModels.Resources.Priorities.PriorityUsage>(data);

            return Ok(result);
        }

        [HttpPost]
        [Route("{id}/put-after")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult PutAfter([FromUri][Required] Guid id, [FromBodyAndUri] PriorityPutAfter param)
        {
            // The route id overwrites any Id bound from the body or URI, so the URL names the
            // priority being moved.
            param.Id = id;

            // The priority is loaded through the repository first. Its Id, which equals the route
            // id, then goes to the ordering service along with PriorityId, the priority it is
            // placed after.
            var priority = _priorityRepository.Get(param.Id);

            _priorityOrderingService.PutAfter(priority.Id, param.PriorityId);

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPost]
        [Route("{id}/put-first")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult PutFirst([FromUri] Core.Domain.Model.Rest.GetItem<Guid> param)
        {
            // As in PutAfter, the priority is fetched through the repository before its Id is
            // handed to the ordering service.
            var priority = _priorityRepository.Get(param.Id);

            _priorityOrderingService.PutFirst(priority.Id);

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPost]
        [Route("{id}/set-as-default")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult SetDefaultPriority([FromUri] Core.Domain.Model.Rest.GetItem<Guid> param)
        {
            // Setting the default is left to the repository, and the SaveChanges call below
            // commits it.
            _priorityRepository.SetPriorityAsDefault(param.Id);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdatePriority([FromUri][Required] Guid id, [FromBodyAndUri] PriorityUpdater updater)
        {
            // The route id wins over any body Id, as in PutAfter.
            updater.Id = id;

            _priorityRepository.Update(updater);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult RemovePriority([FromUri] Core.Domain.Model.Rest.GetItem<Guid> param)
        {
            // Removal goes through the removal service and is committed by the SaveChanges call
            // after it.
            _priorityRemovalService.RemovePriority(param.Id);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
