/*
 * Routes favorite-report requests under api/favorite-reports to MediatR. GET binds paging and
 * filter options from the query string, while POST and DELETE bind a JSON command from the body.
 * Each action sends its request object unchanged and only chooses the status: 200 with the page,
 * 200 with the new id, or 204. The class-level attribute requires an authenticated user, and every
 * action adds the "ReportOperator" policy on top, so both requirements must pass.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Commands.AddFavoriteReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Commands.RemoveFavoriteReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Queries.GetFavoriteReports;
using Tallarel.nVisionDotNet.Reporting.Contracts.FavoriteReports;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[Authorize]
[ApiController]
[Route("api/favorite-reports")]
public class FavoriteReportsController : ControllerBase
{
    /// <summary>
    /// This is the only dependency, and all three actions use it to send their requests.
    /// </summary>
    private readonly IMediator _mediator;

    public FavoriteReportsController(IMediator mediator)
    {
        _mediator = mediator;
    }
    
    /// <summary>
    /// Gets page of favorite reports filtered by options
    /// </summary>
    /// <param name="query">Get favorite reports query</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Favorite reports page</returns>
    [Authorize("ReportOperator")]
    [HttpGet]
    [ProducesResponseType(typeof(PageResult<FavoriteReportDto>), StatusCodes.Status200OK)]
    public async Task<ActionResult<PageResult<FavoriteReportDto>>> GetFavoriteReportsAsync(
        [FromQuery] GetFavoriteReportsQuery query, CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }
    
    /// <summary>
    /// Adds favorite report
    /// </summary>
    /// <param name="command">Add favorite report command</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Id of the added favorite report</returns>
    [Authorize("ReportOperator")]
    [HttpPost]
    [Consumes("application/json")]
    [ProducesResponseType(typeof(Guid), StatusCodes.Status200OK)]
    [ProducesResponseType<ValidationExceptionResponse>(StatusCodes.Status400BadRequest)]
    public async Task<ActionResult> AddFavoriteReportAsync(
        [FromBody] AddFavoriteReportCommand command, CancellationToken cancellationToken)
    {
        // Whatever the handler returns is written as the response body. The ProducesResponseType
        // attribute documents that value as a Guid.
        var favoriteReportId = await _mediator.Send(command, cancellationToken);
        return Ok(favoriteReportId);
    }
    
    /// <summary>
    /// Removes favorite report
    /// </summary>
    /// <param name="command">Remove favorite report command</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Response without content</returns>
    [Authorize("ReportOperator")]
    [HttpDelete]
    [Consumes("application/json")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType<ValidationExceptionResponse>(StatusCodes.Status400BadRequest)]
    public async Task<ActionResult> RemoveFavoriteReportAsync([FromBody] RemoveFavoriteReportCommand command,
        CancellationToken cancellationToken)
    {
        // DELETE reads which favorite to remove from a JSON body rather than the route, so clients
        // must send a body with this request. The handler's result is discarded, and 204 is
        // returned once the send completes without throwing.
        await _mediator.Send(command, cancellationToken);
        return NoContent();
    }
}
