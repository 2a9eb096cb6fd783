/*
 * Exposes HTTP endpoints for reports: paged listing, lookup by id, file download, starting
 * generation, retrying generation or delivery, ignoring and cancelling. Each action turns its
 * route or request input into a MediatR request and awaits the handler. It then maps completion to
 * a fixed status. The file download is the only action that branches on the handler's result.
 * Every action requires the ReportOperator policy in addition to the class-level authentication
 * requirement.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.CancelReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.GenerateReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.IgnoreReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.RetryReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReportById;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReportFile;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReports;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[ApiController]
[Authorize]
[Route("api/reports")]
public class ReportsController : ControllerBase
{
    private readonly IMediator _mediator;

    public ReportsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    [Authorize("ReportOperator")]
    [ProducesResponseType(200, Type = typeof(PageResult<ReportListItemDto>))]
    public async Task<ActionResult<PageResult<ReportListItemDto>>> GetReportsAsync(GetReportsQuery query,
        CancellationToken cancellationToken)
    {
        // The handler's page is returned as 200 whatever it contains.
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    [HttpGet("{id:guid}")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(200, Type = typeof(ReportDto))]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult<ReportDto>> GetReportByIdAsync(Guid id, CancellationToken cancellationToken)
    {
        // The route id is wrapped in a query object. Unlike the file download below, this action
        // has no not-found branch of its own and returns whatever the handler produces as 200.
        var result = await _mediator.Send(new GetReportByIdQuery(id), cancellationToken);
        return Ok(result);
    }

    [HttpGet("{id:guid}/file")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    public async Task<ActionResult> GetReportFileAsync(Guid id, CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(new GetReportFileQuery(id), cancellationToken);
        // A null result from the handler becomes a bare 404.
        if (result is null) return NotFound();
        // The final true enables range processing, so clients can request partial content. The
        // download name sends the file as a Content-Disposition attachment.
        return File(result.Data, result.ContentType, result.FileName, true);
    }

    [HttpPost]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(Guid), 201)]
    [ProducesResponseType(201)]
    [ProducesResponseType(400, Type = typeof(ValidationExceptionResponse))]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult<Guid>> GenerateReportAsync(GenerateReportCommand command,
        CancellationToken cancellationToken)
    {
        var id = await _mediator.Send(command, cancellationToken);
        // Responds 201 with the new id as the body and as the id route value used to build the
        // Location header.
        return CreatedAtRoute(new { id }, id);
    }

    [HttpPut("{id:guid}/retry-generation")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(204)]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> RetryReportGenerationAsync(Guid id, CancellationToken cancellationToken)
    {
        // Generation and delivery retries send the same command and differ only in which of its
        // two flags is set. This one sets the first flag and clears the second.
        await _mediator.Send(new RetryReportCommand(id, true, false), cancellationToken);
        return NoContent();
    }

    [HttpPut("{id:guid}/retry-delivery")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(204)]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> RetryReportDeliveryAsync(Guid id, CancellationToken cancellationToken)
    {
        // The mirror of the generation retry: the first flag is cleared and the second is set.
        await _mediator.Send(new RetryReportCommand(id, false, true), cancellationToken);
        return NoContent();
    }

    [HttpPost("{id:guid}/ignore")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(204)]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> IgnoreReportAsync(Guid id, CancellationToken cancellationToken)
    {
        // Ignore and cancel are POSTs that carry only the route id, and each returns 204 once the
        // handler finishes.
        await _mediator.Send(new IgnoreReportCommand(id), cancellationToken);
        return NoContent();
    }

    [HttpPost("{id:guid}/cancel")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(204)]
    [ProducesResponseType(404, Type = typeof(ErrorResponse<ErrorCode>))]
    [ProducesResponseType(422, Type = typeof(ErrorResponse<ErrorCode>))]
    public async Task<ActionResult> CancelReportAsync(Guid id, CancellationToken cancellationToken)
    {
        // The report to cancel comes from the route id. The cancellationToken is a separate
        // request-abort signal that is passed along to the handler.
        await _mediator.Send(new CancelReportCommand(id), cancellationToken);
        return NoContent();
    }
}
