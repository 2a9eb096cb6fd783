/*
 * Maps get, edit and delete of one report schedule, addressed by a GUID in the route, onto MediatR
 * requests. Reading a schedule needs the "ReportOperator" policy, while editing and deleting need
 * "ReportAdmin", on top of the class-wide authentication requirement. GET and DELETE build their
 * request from the route id, while PUT takes its command from the JSON body. The controller
 * performs no lookups or checks itself; it only picks 200 or 204 after a successful send.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.DeleteReportSchedule;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.EditReportSchedule;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Queries.GetReportScheduleById;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[Authorize]
[ApiController]
[Route("api/report-schedules")]
public class ReportSchedulesController : ControllerBase
{
    private readonly IMediator _mediator;

    public ReportSchedulesController(IMediator mediator)
    {
        _mediator = mediator;
    }
    
    /// <summary>
    /// Gets report schedule
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Report schedule</returns>
    [Authorize("ReportOperator")]
    [HttpGet("{id:guid}")]
    [ProducesResponseType(typeof(ReportScheduleDto), StatusCodes.Status200OK)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
    public async Task<ActionResult<ReportScheduleDto>> GetReportScheduleByIdAsync(Guid id, CancellationToken cancellationToken)
    {
        // The route constraint guarantees a valid Guid here. Whatever the handler returns is sent
        // back with 200.
        var reportSchedule = await _mediator.Send(new GetReportScheduleByIdQuery(id), cancellationToken);
        return Ok(reportSchedule);
    }
    
    /// <summary>
    /// Edits report schedule
    /// </summary>
    /// <param name="command">Edit report schedule command</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Response without content</returns>
    [Authorize("ReportAdmin")]
    [HttpPut("{id:guid}")]
    [Consumes("application/json")]
    [ProducesResponseType((StatusCodes.Status200OK))]
    [ProducesResponseType<ValidationExceptionResponse>(StatusCodes.Status400BadRequest)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
    public async Task<ActionResult> EditReportScheduleAsync([FromBody] EditReportScheduleCommand command, CancellationToken cancellationToken)
    {
        // The route id is used only for matching and is not passed on; the handler receives only
        // the body command. The empty 200 response follows the ProducesResponseType attribute,
        // even though the summary speaks of a response without content.
        await _mediator.Send(command, cancellationToken);
        return Ok();
    }
    
    /// <summary>
    /// Deletes report schedule
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="cancellationToken">Cancellation token</param>
    [Authorize("ReportAdmin")]
    [HttpDelete("{id:guid}")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
    public async Task<ActionResult> DeleteReportScheduleAsync(Guid id, CancellationToken cancellationToken)
    {
        // The delete command is built solely from the route id, and 204 is returned once the send
        // finishes without throwing.
        await _mediator.Send(new DeleteReportScheduleCommand(id), cancellationToken);
        return NoContent();
    }
}
