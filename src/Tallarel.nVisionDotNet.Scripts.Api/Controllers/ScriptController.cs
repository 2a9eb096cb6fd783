/*
 * Exposes script management and execution as HTTP endpoints under api/scripts, where each action
 * forwards a MediatR request and maps the result to a status code. Lookup actions build a query
 * from route values and turn a null result into 404, while the other actions return the handler's
 * result or no content. The controller holds no state beyond the injected mediator. The
 * class-level Authorize and each action's named policy (ScriptOperator or ScriptAdmin) both have
 * to pass. The controller never returns 400 or 409 itself.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Scripts.Api.Controllers;

/// <summary>
/// ApiController makes model-validation failures return 400 before an action runs. It also infers
/// that complex action parameters without an attribute bind from the body.
/// </summary>
[ApiController]
[Route("api/scripts")]
[Authorize]
public sealed class ScriptController(IMediator mediator) : ControllerBase
{
    /// <summary>
    /// Reads stay open to ScriptOperator, while the actions that create, change, publish or retire
    /// scripts require ScriptAdmin.
    /// </summary>
    [HttpGet]
    [Route("")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(PageResultV2<ScriptListDto>), 200)]
    public async Task<ActionResult<PageResultV2<ScriptListDto>>> GetAll([FromQuery] GetScriptsQuery query)
    {
        // The filter and paging values come from the query string, and the handler's page result
        // is returned as is. No cancellation token is passed here, unlike the other actions.
        var result = await mediator.Send(query);
        return Ok(result);
    }

    [HttpGet]
    [Route("{id:guid}")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(ScriptDetailDto), 200)]
    public async Task<ActionResult<ScriptDetailDto>> Get(Guid id, CancellationToken cancellationToken)
    {
        var result = await mediator.Send(new GetScriptByIdQuery(id), cancellationToken);
        // A null result from the handler is the only case in which this action returns 404.
        if (result is null)
        {
            return NotFound();
        }

        return Ok(result);
    }

    /// <summary>
    /// The guid and int route constraints make a malformed id or version fail route matching rather
    /// than reach the handler. For example, /api/scripts/abc/versions/1 matches no action.
    /// </summary>
    [HttpGet]
    [Route("{id:guid}/versions/{versionNumber:int}")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(ScriptVersionDetailDto), 200)]
    public async Task<ActionResult<ScriptVersionDetailDto>> GetVersion(Guid id,
                                                                        int versionNumber,
                                                                        CancellationToken cancellationToken)
    {
        var result = await mediator.Send(new GetScriptVersionByIdQuery(id, versionNumber), cancellationToken);
        if (result is null)
        {
            return NotFound();
        }

        return Ok(result);
    }

    [HttpPost]
    [Route("")]
    [Authorize("ScriptAdmin")]
    [ProducesResponseType(typeof(ScriptUpdateResponse), 201)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    public async Task<ActionResult<ScriptUpdateResponse>> Create([FromBody] CreateScriptCommand request,
                                                                 CancellationToken cancellationToken)
    {
        var createdScript = await mediator.Send(request, cancellationToken);

        // The Location header points at Get with the new Id, for example api/scripts/{Id}, and the
        // body carries the full ScriptUpdateResponse. Get must keep its name and its id route
        // value for this link to resolve.
        return CreatedAtAction(nameof(Get), new { id = createdScript.Id }, createdScript);
    }

    [HttpPut]
    [Route("{id:guid}")]
    [Authorize("ScriptAdmin")]
    [ProducesResponseType(typeof(ScriptUpdateResponse), 200)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(409)]
    public async Task<ActionResult<ScriptUpdateResponse>> Update(UpdateScriptCommand request,
                                                                  CancellationToken cancellationToken)
    {
        // The command is inferred from the body, and the {id} route segment is not passed to it by
        // this action.
        var updatedScript = await mediator.Send(request, cancellationToken);

        return Ok(updatedScript);
    }

    /// <summary>
    /// This PUT targets the collection root, so its route does not clash with Update's {id:guid}
    /// route.
    /// </summary>
    [HttpPut]
    [Route("")]
    [Authorize("ScriptAdmin")]
    [ProducesResponseType(204)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    public async Task<IActionResult> MassiveUpdate([FromBody] UpdateScriptsCommand request,
                                                   CancellationToken cancellationToken)
    {
        await mediator.Send(request, cancellationToken);

        return NoContent();
    }

    [HttpDelete]
    [Route("{id:guid}")]
    [Authorize("ScriptAdmin")]
    [ProducesResponseType(204)]
    public async Task<IActionResult> Delete(Guid id, CancellationToken cancellationToken)
    {
        // This action checks no result, so it returns 204 whenever the handler completes without
        // throwing.
        await mediator.Send(new DeleteScriptCommand(id), cancellationToken);

        return NoContent();
    }

    [HttpPost]
    [Route("{id:guid}/versions/{versionNumber:int}/publish")]
    [Authorize("ScriptAdmin")]
    [ProducesResponseType(204)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(409)]
    public async Task<IActionResult> PublishVersion(Guid id,
                                                    int versionNumber,
                                                    [FromBody] PublishScriptVersionRequest request,
                                                    CancellationToken cancellationToken)
    {
        // The command combines the script id and version number from the route with the
        // concurrency token from the body. The body model therefore only needs to carry that
        // token.
        await mediator.Send(new PublishScriptVersionCommand(id, versionNumber, request.ConcurrencyToken),
                            cancellationToken);


        return NoContent();
    }

    /// <summary>
    /// Running a script on devices needs only ScriptOperator, while running a draft version or a
    /// one-time script needs ScriptAdmin.
    /// </summary>
    [HttpPost]
    [Route("{id:guid}/run-on-devices")]
    [Authorize("ScriptOperator")]
    [ProducesResponseType(typeof(ScriptExecutionGroupResponse), 200)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(409)]
    public async Task<ActionResult<Guid>> RunOnDevices(RunScriptOnDeviceCommand request,
                                                       CancellationToken cancellationToken)
    {
        var response = await mediator.Send(request, cancellationToken);

        return Ok(response);
    }

    [HttpPost]
    [Authorize("ScriptAdmin")]
    [Route("{id:guid}/run-on-devices/{versionNumber:int}")]
    [ProducesResponseType(typeof(ScriptDraftExecutionGroupResponse), 200)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(409)]
    public async Task<ActionResult<ScriptDraftExecutionGroupResponse>> RunDraftOnDevices(RunDraftScriptOnDeviceCommand
                                                                                             request,
                                                                                         CancellationToken
                                                                                             cancellationToken)
    {
        // The command is bound from the body, so the {id} and {versionNumber} route values are not
        // passed into it by this action.
        var response = await mediator.Send(request, cancellationToken);

        return Ok(response);
    }

    /// <summary>
    /// The literal one-time segment cannot be taken for a script id, because the {id:guid}
    /// constraint rejects it.
    /// </summary>
    [HttpPost]
    [Route("one-time/run-on-devices")]
    [Authorize("ScriptAdmin")]
    [ProducesResponseType(typeof(ScriptExecutionGroupResponse), 200)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    public async Task<ActionResult<Guid>> RunOneTimeOnDevices([FromBody]
                                                              RunOneTimeScriptOnDeviceCommand
                                                              request,
                                                              CancellationToken cancellationToken)
    {
        var response = await mediator.Send(request, cancellationToken);

        return Ok(response);
    }

    [HttpPost]
    [Authorize("ScriptAdmin")]
    [Route("{id:guid}/versions/{versionNumber:int}/obsolete")]
    [ProducesResponseType(204)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(404)]
    [ProducesResponseType<ValidationExceptionResponse>(400)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(409)]
    public async Task<IActionResult> ObsoleteDraftVersion(Guid id,
                                                          int versionNumber,
                                                          CancellationToken cancellationToken)
    {
        // Retiring a draft takes only the route values, so no request body is read. Success always
        // returns 204.
        await mediator.Send(new ObsoleteDraftScriptVersionCommand(id, versionNumber), cancellationToken);

        return NoContent();
    }
}
