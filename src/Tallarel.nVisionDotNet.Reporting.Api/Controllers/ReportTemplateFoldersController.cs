/*
 * Exposes HTTP endpoints for report template folders: listing them, editing one, moving templates
 * into one and deleting one. Each action binds its request or builds one, sends it through MediatR
 * and returns a fixed status once the handler completes. The controller keeps no state beyond the
 * injected mediator. Reading the folders needs the ReportOperator policy, while every change needs
 * ReportAdmin.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.DeleteReportTemplateFolder;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.EditReportTemplateFolder;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Queries.GetReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.MoveReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[ApiController]
[Authorize]
[Route("api/report-template-folders")]
public class ReportTemplateFoldersController : ControllerBase
{
    private readonly IMediator _mediator;

    public ReportTemplateFoldersController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    [Authorize("ReportOperator")]
    [ProducesResponseType(200, Type = typeof(IReadOnlyCollection<ReportTemplateFolderDto>))]
    public async Task<ActionResult<IReadOnlyCollection<ReportTemplateFolderDto>>>
        GetReportTemplateFoldersAsync([FromQuery] GetReportTemplateFoldersQuery query,
            CancellationToken cancellationToken)
    {
        // The query is bound from the query string, and the handler's collection is returned
        // unchanged as 200.
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// The guid constraint means an id segment that is not a GUID does not match this route at all.
    /// The edit itself is read entirely from the JSON body.
    /// </summary>
    [HttpPut("{id:guid}")]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(400, Type = typeof(ValidationExceptionResponse))]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(409, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> EditReportTemplateFolderAsync([FromBody] EditReportTemplateFolderCommand command,
        CancellationToken cancellationToken)
    {
        await _mediator.Send(command, cancellationToken);

        return Ok();
    }

    [HttpPut("{folderId:guid}/templates")]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(400, Type = typeof(ValidationExceptionResponse))]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> MoveReportTemplatesAsync([FromBody] MoveReportTemplatesCommand command, CancellationToken cancellationToken)
    {
        // As with the edit, the command comes wholly from the body, and success returns 200 with
        // an empty body.
        await _mediator.Send(command, cancellationToken);

        return Ok();
    }

    [HttpDelete("{id:guid}")]
    [Authorize("ReportAdmin")]
    [ProducesResponseType(204)]
    [ProducesResponseType(400, Type = typeof(ValidationExceptionResponse))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> DeleteReportTemplateFolderAsync(Guid id, CancellationToken cancellationToken)
    {
        // Only the route id is needed, so the command is built here rather than bound from a body.
        // Success returns 204.
        await _mediator.Send(new DeleteReportTemplateFolderCommand(id), cancellationToken);
        return NoContent();
    }
}
