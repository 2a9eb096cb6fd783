/*
 * Serves one authenticated GET search endpoint. The query-string values are bound into a
 * SearchQuery and sent through MediatR to the handler registered for it. The handler's page of
 * SearchResult items comes back as 200 OK.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Reporting.App.Features.Search.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.Search;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Reporting.Api.Controllers;

[ApiController]
[Authorize]
[Route("api/report-search")]
public class ReportSearchController : ControllerBase
{
    private readonly IMediator _mediator;

    public ReportSearchController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    [Authorize("ReportOperator")]
    [ProducesResponseType(200, Type = typeof(PageResult<SearchResult>))]
    public async Task<ActionResult<PageResult<SearchResult>>> GetReportTemplateSpacesAsync([FromQuery] SearchQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);
        return Ok(response);
    }
}
