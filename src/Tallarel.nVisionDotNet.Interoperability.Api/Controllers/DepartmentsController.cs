/*
 * Exposes department reading and maintenance over HTTP: a filtered, sorted list, a paginated list,
 * and add, edit and delete. Each action is a thin pass-through that hands the bound query or
 * command to MediatR, awaits the handler registered for it, and answers 200. The two reads return
 * the handler's result as the body, and the three writes return no body. The mediator is the only
 * state the controller holds.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers
{
    /// <summary>
    /// These class-level attributes apply to all five actions, so each one needs an authenticated
    /// caller. Actions with no template of their own answer at api/departments and are told apart
    /// only by HTTP verb.
    /// </summary>
    [Authorize]
    [ApiController]
    [Route("api/departments")]
    public class DepartmentsController : ControllerBase
    {
        private readonly IMediator _mediator;

        public DepartmentsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        /// <summary>
        /// Gets departments list with filtering and sorting
        /// </summary>
        [HttpGet]
        [ProducesResponseType(typeof(DepartmentListDto), StatusCodes.Status200OK)]
        public async Task<ActionResult<DepartmentListDto>> GetDepartmentsAsync(GetDepartmentsQuery query, CancellationToken cancellationToken)
        {
            // The query's handler does the filtering and sorting, and its result is returned
            // unchanged.
            var results = await _mediator.Send(query, cancellationToken);
            return Ok(results);
        }

        /// <summary>
        /// Gets department list with filtering, sorting and pagination.
        /// </summary>
        [HttpGet("~/v1/departments")]
        [ProducesResponseType(typeof(PageResultV2<DotnetDepartmentDto>), StatusCodes.Status200OK)]
        public async Task<ActionResult<PageResultV2<DotnetDepartmentDto>>> GetDotnetDepartmentsAsync(GetDotnetDepartmentsQuery query, CancellationToken cancellationToken)
        {
            // The ~ in this action's template makes the route absolute, so it answers at
            // v1/departments instead of under api/departments.
            var results = await _mediator.Send(query, cancellationToken);

            return Ok(results);
        }

        /// <summary>
        /// Attempts to add department
        /// </summary>
        [HttpPost]
        [Consumes("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Common.Contracts.Responses.ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
        public async Task<ActionResult> AddDepartmentAsync(AddDepartmentCommand command, CancellationToken cancellationToken)
        {
            // No result is read back: once the handler finishes, the caller gets an empty 200, and
            // an exception from the handler leaves the action before Ok is reached.
            await _mediator.Send(command, cancellationToken);
            return Ok();
        }

        /// <summary>
        /// Attempts to edit department
        /// </summary>
        [HttpPut]
        [Consumes("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Common.Contracts.Responses.ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
        public async Task<ActionResult> EditDepartmentAsync(EditDepartmentCommand command, CancellationToken cancellationToken)
        {
            await _mediator.Send(command, cancellationToken);
            return Ok();
        }

        /// <summary>
        /// Attempts to delete department
        /// </summary>
        [HttpDelete]
        [Consumes("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Common.Contracts.Responses.ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
        public async Task<ActionResult> DeleteDepartmentAsync(DeleteDepartmentCommand command, CancellationToken cancellationToken)
        {
            await _mediator.Send(command, cancellationToken);
            return Ok();
        }
    }
}
