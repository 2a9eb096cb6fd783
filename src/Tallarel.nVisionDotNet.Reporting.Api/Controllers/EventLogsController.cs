/*
 * Exposes a single GET endpoint that binds event-log search options from the query string into a
 * GetEventLogsQuery. It sends that query through MediatR and returns the resulting page with
 * status 200. Every request must satisfy the "ReportAdmin" policy set on the class.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.EventLogs.Queries.GetEventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[Authorize("ReportAdmin")]
[ApiController]
[Route("api/event-logs")]
public class EventLogsController : ControllerBase
{
    private readonly IMediator _mediator;

    public EventLogsController(IMediator mediator)
    {
        _mediator = mediator;
    }
    
    /// <summary>
    /// Gets event logs page filtered by search options 
    /// </summary>
    /// <param name="query">Get event logs query</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Event logs page</returns>
    [HttpGet]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType<ErrorResponse>(StatusCodes.Status422UnprocessableEntity)]
    public async Task<ActionResult<PageResult<EventLogDto>>> GetEventLogsAsync(
        [FromQuery] GetEventLogsQuery query, CancellationToken cancellationToken)
    {
        // Nothing here filters, pages or checks the query, and nothing here returns the documented
        // 422. The controller passes the bound query on unchanged and wraps whatever comes back.
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }
}
