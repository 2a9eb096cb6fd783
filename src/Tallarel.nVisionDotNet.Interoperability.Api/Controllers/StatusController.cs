/*
 * Reports the status of nVision modules at v1/service/status and api/status with no Authorize
 * attribute; the query is created in the method rather than bound from the request.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

[ApiController]
[Route("v1/service/status")]
[Route("api/status")]
public class StatusController : ControllerBase
{
    private readonly IMediator _mediator;

    public StatusController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    [Route("")]
    [ProducesResponseType(typeof(NVisionModulesStatusResponse), 200)]
    public async Task<ActionResult<NVisionModulesStatusResponse>> GetAsync(CancellationToken cancellationToken)
    {
        // The query takes no arguments, so every call sends an identical request.
        var response = await _mediator.Send(new GetNVisionModulesStatusQuery(), cancellationToken);
        return Ok(response);
    }
}
