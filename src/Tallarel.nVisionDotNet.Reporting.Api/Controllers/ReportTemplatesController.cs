/*
 * Exposes HTTP endpoints under api/report-templates for reading, listing and deleting report
 * templates and for listing a template's versions. It also lists and adds the parameter sets and
 * schedules attached to a template. Each action either builds a MediatR request from the route id
 * or binds one from the query string or JSON body, then sends it through the injected mediator
 * with the request's cancellation token. The result is wrapped in a 200, 201 or 204 response. The
 * class requires an authenticated caller, and each action adds a ReportOperator or ReportAdmin
 * policy. Listing versions, deleting and adding schedules need ReportAdmin, while the other
 * actions need only ReportOperator.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.AddReportParameterSet;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Queries.GetReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.AddReportSchedule;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Queries.GetReportSchedules;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.DeleteReportTemplate;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateById;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateVersions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

/// <summary>
/// Because of [ApiController], a request that fails model validation is answered with 400 before
/// any mediator call happens.
/// </summary>
[ApiController]
[Authorize]
[Route("api/report-templates")]
public sealed class ReportTemplatesController : ControllerBase
{
    /// <summary>
    /// Set once in the constructor and used by every action. The controller keeps no per-request
    /// state of its own.
    /// </summary>
    private readonly IMediator _mediator;

    public ReportTemplatesController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Unlike the list reads, this action documents a 404. The action body itself only ever returns
    /// 200.
    /// </summary>
    [HttpGet("{id:guid}")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(ReportTemplateDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status404NotFound)]
    public async Task<ActionResult<ReportTemplateDto>> GetReportTemplateByIdAsync(
        Guid id,
        CancellationToken cancellationToken)
    {
        // Only the GUID route segment feeds the query. A request with a non-GUID id never matches
        // this route.
        var query = new GetReportTemplateByIdQuery(id);
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    [HttpGet]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(IReadOnlyCollection<ReportTemplateSimpleDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<IReadOnlyCollection<ReportTemplateSimpleDto>>> GetReportTemplatesAsync(
        [FromQuery] GetReportTemplatesQuery query,
        CancellationToken cancellationToken)
    {
        // The collection from the handler is returned unchanged, even when it is empty.
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// Reading the version history requires ReportAdmin, which is stricter than the ReportOperator
    /// policy on the plain template read.
    /// </summary>
    [HttpGet("{id:guid}/versions")]
    [Authorize("ReportAdmin")]
    [ProducesResponseType(typeof(IReadOnlyCollection<ReportTemplateVersionDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<IReadOnlyCollection<ReportTemplateVersionDto>>> GetReportTemplateVersionsAsync(
        Guid id,
        CancellationToken cancellationToken)
    {
        var query = new GetReportTemplateVersionsQuery(id);
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// A successful delete answers 204 with no body. The documented 400 and 422 are metadata only.
    /// </summary>
    [HttpDelete("{id:guid}")]
    [Authorize("ReportAdmin")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult> DeleteReportTemplateAsync(
        Guid id,
        CancellationToken cancellationToken)
    {
        // The command is built from the route id alone.
        var command = new DeleteReportTemplateCommand(id);
        await _mediator.Send(command, cancellationToken);
        return NoContent();
    }

    /// <summary>
    /// The templateId segment takes part in route matching, while the query's members are bound
    /// from the query string by [FromQuery].
    /// </summary>
    [HttpGet("{templateId:guid}/parameter-sets")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(IReadOnlyCollection<ReportParameterSetSimpleDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<IReadOnlyCollection<ReportParameterSetSimpleDto>>> GetReportParameterSetsAsync(
        [FromQuery] GetReportParameterSetsQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// Adding a parameter set needs only ReportOperator, whereas adding a schedule needs
    /// ReportAdmin.
    /// </summary>
    [HttpPost("{templateId:guid}/parameter-sets")]
    [Authorize("ReportOperator")]
    [Consumes("application/json")]
    [ProducesResponseType(typeof(Guid), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status404NotFound)]
    public async Task<ActionResult<Guid>> AddReportParameterSetAsync(
        [FromBody] AddReportParameterSetCommand command,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(command, cancellationToken);
        // The new parameter set's id is placed in the route values used for the Location header
        // and is also returned as the body.
        return CreatedAtRoute(new { id = result }, result);
    }

    /// <summary>
    /// Binding works the same way as the parameter-set list. The route segment selects the
    /// endpoint, and the query object binds from the query string.
    /// </summary>
    [HttpGet("{templateId:guid}/schedules")]
    [Authorize("ReportOperator")]
    [ProducesResponseType(typeof(IReadOnlyCollection<ReportScheduleDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<IReadOnlyCollection<ReportScheduleDto>>> GetReportSchedulesAsync(
        [FromQuery] GetReportSchedulesQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }

    /// <summary>
    /// A 404 is documented here, but the action body has only the 201 path.
    /// </summary>
    [HttpPost("{templateId:guid}/schedules")]
    [Authorize("ReportAdmin")]
    [Consumes("application/json")]
    [ProducesResponseType(typeof(Guid), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), StatusCodes.Status404NotFound)]
    public async Task<ActionResult<Guid>> AddReportScheduleAsync(
        [FromBody] AddReportScheduleCommand command,
        CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(command, cancellationToken);
        // Returns 201 with the new schedule's id as both the route value and the response body.
        return CreatedAtRoute(new { id = result }, result);
    }
}
