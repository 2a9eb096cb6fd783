/*
 * Exposes label create, read, list, update and delete over HTTP. Writes are limited to Admin, and
 * reads are open to any caller passing TallarelAuthorize. Each write hands the change to the
 * repository or the removal service and then calls SaveChanges on the shared unit of work, so
 * nothing is committed before that call. Reads return domain labels mapped to REST labels by the
 * injected presenter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Labels;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("labels")]
    public class LabelController : ApiController
    {
        /// <summary>
        /// Maps each domain label to its REST form for GetAll and GetById.
        /// </summary>
        private readonly IPresenter<DomainModel.Label, RestModels.Resources.Categories.Label> _labelPresenter;
        private readonly ILabelRemovalService _labelRemovalService;
        private readonly ILabelRepository _labelRepository;
        private readonly IUnitOfWork _unitOfWork;

        public LabelController(ILabelRepository labelRepository,
                               ILabelRemovalService labelRemovalService,
                               IUnitOfWork unitOfWork,
                               IPresenter<DomainModel.Label, RestModels.Resources.Categories.Label> labelPresenter)
        {
            _labelRepository = labelRepository;
            _labelRemovalService = labelRemovalService;
            _unitOfWork = unitOfWork;
            _labelPresenter = labelPresenter;
        }

        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(GetItem<Guid>), Description = "Object has been created")]
        public IHttpActionResult AddNewLabel([FromBody] DomainModel.Label label)
        {
            // The body binds straight to the domain label, so the repository receives it exactly
            // as bound from the request.
            _labelRepository.Add(label);

            _unitOfWork.SaveChanges();

            // Id is read after SaveChanges, so the response carries the value the label holds once
            // saved.
            return Content(HttpStatusCode.Created, new GetItem<Guid> { Id = label.Id });
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteLabel([FromUri] GetItem<Guid> param)
        {
            // Removal goes through a service rather than the repository, and the deletion is only
            // committed by the SaveChanges call below.
            _labelRemovalService.Remove(param.Id);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<RestModels.Resources.Categories.Label>))]
        public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams param)
        {
            // A request without query values can bind param as null, and a fresh instance then
            // supplies the default offset and limit.
            param = param ?? new GetCollectionQueryParams();
            var paginationResult = new PaginationResult<DomainModel.Label>(_labelRepository.GetAll(), param.Offset, param.Limit);

            // Cast builds the REST page by passing each domain label through the presenter.
            var result = paginationResult.Cast<RestModels.Resources.Categories.Label>(_labelPresenter.Present);

            return Ok(result);
        }

        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Categories.Label))]
        public IHttpActionResult GetById([FromUri] GetItem<Guid> param)
        {
            var label = _labelRepository.Get(param.Id);

            var result = _labelPresenter.Present(label);

            return Ok(result);
        }

        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateLabel([FromUri][Required] Guid id,
                                             [FromBodyAndUri] LabelUpdater updater)
        {
            // The route id overwrites any Id bound from the body, so the URL decides which label
            // is updated.
            updater.Id = id;

            _labelRepository.Update(updater);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
