/*
 * Returns the map tree to an authenticated caller at GET api/maps/map-tree by forwarding the bound
 * query to MediatR and wrapping the handler's result in a 200.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

[Authorize]
[ApiController]
[Route("api/maps")]
public class MapsController : ControllerBase
{
    private readonly IMediator _mediator;

    public MapsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// The response attribute names no type, so API descriptions take it from
    /// ActionResult&lt;MapTreeDto&gt;.
    /// </summary>
    [HttpGet("map-tree")]
    [ProducesResponseType(200)]
    public async Task<ActionResult<MapTreeDto>> GetMapTreeAsync(GetMapTreeQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }
}
