/*
 * Exposes HTTP endpoints under api/report-template-spaces for listing, reading, creating, editing
 * and deleting report template spaces, and for listing, creating and moving the folders inside a
 * space. No action does any work of its own. Each one binds or builds a MediatR request, sends it
 * to the injected mediator with the request's cancellation token, and turns the handler's result
 * into a 200, 201 or 204 response. Every caller must be authenticated because of the class-level
 * attribute. On top of that, read actions require the ReportOperator policy and write actions
 * require ReportAdmin. Exceptions thrown by handlers are not caught in this controller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.AddReportTemplateFolder;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.MoveReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Queries.GetReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.AddReportTemplateSpace;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.DeleteReportTemplateSpace;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.EditReportTemplateSpace;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Queries.GetReportTemplateSpaceById;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Queries.GetReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

/// <summary>
/// Because of [ApiController], a request whose model state is invalid gets a 400 before the action
/// body runs. Complex parameters without a binding attribute are also inferred to come from the
/// request body.
/// </summary>
[ApiController]
[Authorize]
[Route("api/report-template-spaces")]
public class ReportTemplateSpacesController : ControllerBase
{
    /// <summary>
    /// Every action shares this mediator. Each Send dispatches the request to the handler
    /// registered for that request type.
    /// </summary>
    private readonly IMediator _mediator;

    public ReportTemplateSpacesController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Values from the query string bind onto the query object's properties. The object is then
    /// forwarded unchanged.
    /// </summary>
    [HttpGet]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(IReadOnlyCollection<ReportTemplateSpaceSimpleDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<IReadOnlyCollection<ReportTemplateSpaceSimpleDto>>> GetReportTemplateSpacesAsync(
        [FromQuery] GetReportTemplateSpacesQuery query,
        CancellationToken cancellationToken)
    {
        // The handler's collection is returned as it is, so an empty collection still produces a
        // 200.
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// The guid constraint means a non-GUID id segment does not match this route. Such a request
    /// never reaches the handler.
    /// </summary>
    [HttpGet("{id:guid}")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(ReportTemplateSpaceDto), StatusCodes.Status200OK)]
    public async Task<ActionResult<ReportTemplateSpaceDto>> GetReportTemplateSpaceAsync(
        Guid id,
        CancellationToken cancellationToken)
    {
        // The route id is the only input, so the query is built here rather than bound.
        var query = new GetReportTemplateSpaceByIdQuery(id);
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// The ProducesResponseType attributes only describe responses for API metadata. The action
    /// body itself returns only the 201 path.
    /// </summary>
    [HttpPost]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(typeof(Guid), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status409Conflict)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult<Guid>> AddReportTemplateSpaceAsync(
        [FromBody] AddReportTemplateSpaceCommand command,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(command, cancellationToken);
        // The new space's id goes into the route values used to build the Location header and is
        // also sent as the response body.
        return CreatedAtRoute(new { id = result }, result);
    }

    /// <summary>
    /// The {id} segment takes part only in route matching. The command is bound entirely from the
    /// JSON body, and the action never reads the route id.
    /// </summary>
    [HttpPut("{id:guid}")]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status409Conflict)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult> EditReportTemplateSpaceAsync(
        [FromBody] EditReportTemplateSpaceCommand command,
        CancellationToken cancellationToken)
    {
        await _mediator.Send(command, cancellationToken);
        // Returns 200 with no body once the handler completes without throwing.
        return Ok();
    }

    /// <summary>
    /// A successful delete answers 204 with no body.
    /// </summary>
    [HttpDelete("{id:guid}")]
    [Authorize("ReportAdmin")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult> DeleteReportTemplateSpaceAsync(
        Guid id,
        CancellationToken cancellationToken)
    {
        // The command is built from the GUID route segment alone.
        var command = new DeleteReportTemplateSpaceCommand(id);
        await _mediator.Send(command, cancellationToken);
        return NoContent();
    }

    /// <summary>
    /// The spaceId segment must be a GUID for this route to match. The query object itself binds
    /// from the query string because of [FromQuery].
    /// </summary>
    [HttpGet("{spaceId:guid}/folders")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(IReadOnlyCollection<ReportTemplateFolderDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<IReadOnlyCollection<ReportTemplateFolderDto>>> GetReportTemplateFoldersAsync(
        [FromQuery] GetSpaceReportTemplateFoldersQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// This command has no binding attribute. Under [ApiController] a complex parameter is inferred
    /// to come from the body, which matches the explicit [FromBody] on the other commands.
    /// </summary>
    [HttpPost("{spaceId:guid}/folders")]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(typeof(Guid), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status409Conflict)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult<Guid>> AddReportTemplateFolderAsync(
        AddReportTemplateFolderCommand command,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(command, cancellationToken);
        // As with spaces, the new folder's id is used in the Location route values and returned as
        // the body.
        return CreatedAtRoute(new { id = result }, result);
    }

    /// <summary>
    /// Uses PATCH on a space's folders path. The newSpaceId segment gates route matching, while the
    /// command is read from the JSON body.
    /// </summary>
    [HttpPatch("{newSpaceId:guid}/folders")]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status409Conflict)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult> MoveReportTemplateFoldersAsync(
        [FromBody] MoveReportTemplateFoldersCommand command,
        CancellationToken cancellationToken)
    {
        await _mediator.Send(command, cancellationToken);
        // Returns 200 with no body after the handler finishes.
        return Ok();
    }
}
