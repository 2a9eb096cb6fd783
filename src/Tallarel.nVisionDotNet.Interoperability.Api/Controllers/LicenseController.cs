/*
 * Serves license information through MediatR at three route prefixes, so api/license,
 * v1/ac/license and v1/service/license all reach the same action.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

[Authorize]
[ApiController]
[Route("api/license")]
[Route("v1/ac/license")]
[Route("v1/service/license")]
public class LicenseController : ControllerBase
{
    private readonly IMediator _mediator;

    public LicenseController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// This Authorize repeats the class-level one without a policy, so it adds no further
    /// requirement; the empty route keeps the action at the bare prefixes.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("")]
    [ProducesResponseType(typeof(LicenseDto), 200)]
    public async Task<ActionResult<LicenseDto>> GetAsync(GetLicenseQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);
        return Ok(response);
    }
}
