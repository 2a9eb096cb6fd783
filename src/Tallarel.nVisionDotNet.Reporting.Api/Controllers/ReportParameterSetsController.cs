/*
 * Maps get, edit and delete of one report parameter set, addressed by a GUID in the route, onto
 * MediatR requests. GET and DELETE build their query or command from the route id, while PUT reads
 * the whole command from the JSON body. Every action needs both an authenticated user and the
 * "ReportOperator" policy. Nothing in this class checks for a missing set or for invalid input, so
 * the documented 404 and 400 responses must come from the handlers or from error handling outside
 * these methods.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.DeleteReportParameterSet;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.EditReportParameterSet;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Queries.GetReportParameterSetById;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[Authorize]
[ApiController]
[Route("api/report-parameter-sets")]
public class ReportParameterSetsController : ControllerBase
{
    private readonly IMediator _mediator;

    public ReportParameterSetsController(IMediator mediator)
    {
        _mediator = mediator;
    }
    
    /// <summary>
    /// Gets report parameter set
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Report parameter set</returns>
    [Authorize("ReportOperator")]
    [HttpGet("{id:guid}")]
    [ProducesResponseType(typeof(ReportParameterSetDto), StatusCodes.Status200OK)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
    public async Task<ActionResult<ReportParameterSetDto>> GetReportParameterSetByIdAsync(Guid id, CancellationToken cancellationToken)
    {
        // The {id:guid} constraint stops non-GUID ids from matching this route at all, so only a
        // parsed Guid reaches this line. The handler's result is returned as-is with 200.
        var reportParameterSet = await _mediator.Send(new GetReportParameterSetByIdQuery(id), cancellationToken);
        return Ok(reportParameterSet);
    }
    
    /// <summary>
    /// Edits report parameter set
    /// </summary>
    /// <param name="command">Edit report parameter set command</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Response without content</returns>
    [Authorize("ReportOperator")]
    [HttpPut("{id:guid}")]
    [Consumes("application/json")]
    [ProducesResponseType((StatusCodes.Status200OK))]
    [ProducesResponseType<ValidationExceptionResponse>(StatusCodes.Status400BadRequest)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
    public async Task<ActionResult> EditReportParameterSetAsync([FromBody] EditReportParameterSetCommand command, CancellationToken cancellationToken)
    {
        // The {id:guid} route segment must parse for the route to match, but its value is not
        // passed on. The handler receives only what the JSON body contains.
        await _mediator.Send(command, cancellationToken);
        return Ok();
    }
    
    /// <summary>
    /// Deletes report parameter set
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="cancellationToken">Cancellation token</param>
    [Authorize("ReportOperator")]
    [HttpDelete("{id:guid}")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
    public async Task<ActionResult> DeleteReportParameterSetAsync(Guid id, CancellationToken cancellationToken)
    {
        // The command is built from the route id alone, and 204 is returned only after the send
        // completes.
        await _mediator.Send(new DeleteReportParameterSetCommand(id), cancellationToken);
        return NoContent();
    }
}
