/*
 * Returns the domain names supplied by the authentication service as a string array under GET
 * api/domains.
 */
using Tallarel.nVisionDotNet.Interoperability.App.Authentication.Services;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

/// <summary>
/// No Authorize attribute appears on this controller, unlike the device and map controllers, so it
/// adds no authentication demand of its own.
/// </summary>
[ApiController]
[Route("api/domains")]
public class DomainsController : ControllerBase
{
    private IAuthenticationService _authenticationService;

    public DomainsController(IAuthenticationService authenticationService)
    {
        _authenticationService = authenticationService;
    }

    [HttpGet]
    [ProducesResponseType(typeof(string[]), 200)]
    public async Task<ActionResult<string[]>> GetDomainsAsync(CancellationToken cancellationToken)
    {
        var domains = await _authenticationService.GetDomainsAsync(cancellationToken);

        return Ok(domains);
    }
}
