/*
 * Exposes script executions over HTTP: listing and fetching executions, downloading an execution's
 * output, listing and fetching execution groups, and re-running executions. Each action passes its
 * bound query or command to MediatR and turns the handler's result into an HTTP response. The
 * controller keeps no state of its own beyond the injected mediator.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Scripts.Api.Controllers;

/// <summary>
/// Every action also names the ScriptOperator policy, so a caller must be authenticated and satisfy
/// that policy.
/// </summary>
[Authorize]
[ApiController]
[Route("api/script-executions")]
public class ScriptExecutionController(IMediator mediator) : ControllerBase
{
    [HttpGet]
    [Route("")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(PageResultV2<ScriptExecutionListDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<PageResultV2<ScriptExecutionListDto>>> GetAll(
        GetScriptExecutionsQuery query)
    {
        // The paged result comes back from the handler as is and is always wrapped in a 200
        // response.
        var queryResult = await mediator.Send(query);
        return Ok(queryResult);
    }

    /// <summary>
    /// The guid constraint means a segment that is not a GUID does not match this route, so the
    /// action never runs for it.
    /// </summary>
    [HttpGet]
    [Route("{id:guid}")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(ScriptExecutionDto), StatusCodes.Status200OK)]
    public async Task<ActionResult<ScriptExecutionDto>> Get(GetScriptExecutionByIdQuery query)
    {
        var queryResult = await mediator.Send(query);
        // A null result is taken to mean no execution has that id, giving 404 instead of an empty
        // 200.
        return queryResult != null ? Ok(queryResult) : NotFound();
    }

    [HttpGet]
    [Route("{id:guid}/output")]
    [Authorize("ScriptOperator")]
    [Produces("text/plain")]
    [ProducesResponseType(typeof(FileContentResult), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    public async Task<ActionResult> GetOutput(
        GetScriptExecutionOutputByIdQuery query, CancellationToken cancellationToken)
    {
        // The cancellation token lets an aborted request stop the handler.
        var queryResult = await mediator.Send(query, cancellationToken);
        // Passing a file name makes the response an attachment, so browsers download the output
        // under that name.
        return queryResult is not null
            ? File(queryResult.Output, "text/plain", queryResult.FileName)
            : NotFound();
    }

    /// <summary>
    /// FromQuery binds the query's properties from the query string.
    /// </summary>
    [HttpGet("groups")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(PageResultV2<ScriptExecutionGroupListDto>),
        StatusCodes.Status200OK)]
    public async Task<ActionResult<PageResultV2<ScriptExecutionGroupListDto>>> GetGroups(
        [FromQuery] GetScriptExecutionGroupsQuery query)
    {
        var queryResult = await mediator.Send(query);
        return Ok(queryResult);
    }

    [HttpGet("groups/{id:guid}")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(ScriptExecutionGroupDto), StatusCodes.Status200OK)]
    public async Task<ActionResult<ScriptExecutionGroupDto>> GetGroupById(
        [FromQuery] GetScriptExecutionGroupByIdQuery query)
    {
        var queryResult = await mediator.Send(query);
        return Ok(queryResult);
    }

    [HttpPost]
    [Route("rerun")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status404NotFound)]
    public async Task<ActionResult> ReRun(
        [FromBody] ReRunExecutionsCommand request, CancellationToken cancellationToken)
    {
        // The handler's result is not used; on completion the response is 204 with no body.
        await mediator.Send(request, cancellationToken);
        return NoContent();
    }
}
