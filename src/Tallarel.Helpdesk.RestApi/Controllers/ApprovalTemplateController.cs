/*
 * Exposes create, read, update and delete endpoints for approval templates, all routed through a
 * single IUnitOfWork. Writes hand a command to ExecuteCommand and call SaveChangesAsync only when
 * that call returns true. Reads ask GetQueryResult for a DTO. Create has no direct return value
 * from the command, so it learns the new template's id by subscribing to ApprovalTemplateEvent on
 * the unit of work's event bus before it runs the command.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.RestModels.Approval.Queries;
using Tallarel.Helpdesk.RestModels.Approval.Template;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using NSwag.Annotations;

#endregion

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("approval-templates")]
    [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class ApprovalTemplateController : ApiController
    {
        /// <summary>
        /// Single dependency for every action here: it runs commands and queries, exposes the event
        /// bus, and saves changes.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public ApprovalTemplateController(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(GetItem<Guid>), Description = "Object has been created")]
        public async Task<IHttpActionResult> AddValue([Required] [FromBody] AddApprovalTemplateCommand value)
        {
            // Stays Guid.Empty unless an ApprovalTemplateEvent is raised while the command runs;
            // if several are raised, the handler keeps the id from the last one.
            var newId = Guid.Empty;
            // The handler must be registered before ExecuteCommand, otherwise the event raised
            // during the command would not reach it.
            _unitOfWork.EventBus.Register<ApprovalTemplateEvent>(e => { newId = e.ApprovalTemplateId; });
            // Changes are persisted only when the command reports true; the 201 response below is
            // built in either case.
            if (await _unitOfWork.ExecuteCommand(value))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            return Content(HttpStatusCode.Created, new GetItem<Guid> { Id = newId });
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Object has been deleted")]
        public async Task<IHttpActionResult> DeleteValue([Required][FromUri] Guid id)
        {
            // The route id is wrapped in a delete command; 204 is returned whether or not the
            // command reported true and changes were saved.
            if (await _unitOfWork.ExecuteCommand(new DeleteApprovalTemplateCommand() { ApprovalTemplateId = id }) )
            {
                await _unitOfWork.SaveChangesAsync();
            }

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<ApprovalTemplateHeaderDto>))]
        public async Task<IHttpActionResult> GetAll([FromUri] GetAllApprovalTemplateQuery queryParams)
        {
            // When no query-string values bind, queryParams is null, so a default query object is
            // passed instead.
            var r = await _unitOfWork.GetQueryResult<GetAllApprovalTemplateQuery, PaginationResult<ApprovalTemplateHeaderDto>>(queryParams?? new GetAllApprovalTemplateQuery());
            return Ok(r);
        }

        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(ApprovalTemplateDto))]
        public async Task<IHttpActionResult> GetById([Required][FromUri] Guid id)
        {
            // The route id becomes the query's ApprovalTemplateId; whatever the query returns is
            // sent back with 200.
            var r = await _unitOfWork.GetQueryResult<GetApprovalTemplateQuery, ApprovalTemplateDto>(new GetApprovalTemplateQuery() { ApprovalTemplateId = id });
            return Ok(r);
        }

        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Object has been updated")]
        public async Task<IHttpActionResult> UpdateValue([Required][FromUri] Guid id, [Required][FromBody] UpdateApprovalTemplateCommand value)
        {
            // The id from the route overwrites any Id sent in the body, so the URL decides which
            // template is updated.
            value.Id = id;
           
            if (await _unitOfWork.ExecuteCommand(value))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
