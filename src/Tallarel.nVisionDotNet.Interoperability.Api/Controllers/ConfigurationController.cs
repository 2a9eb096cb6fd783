using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

/// <summary>
/// Every action here needs an authenticated caller.
/// </summary>
[Authorize]
[ApiController]
[Route("api/configuration")]
public class ConfigurationController : ControllerBase
{
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationController"/> class.
    /// </summary>
    /// <param name="mediator">The mediator.</param>
    public ConfigurationController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Gets All Console Notifications.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns> The <see cref="ActionResult{TResult}"/> </returns>
    [HttpGet("console-notifications")]
    [ProducesResponseType(typeof(ConsoleNotificationsDto), StatusCodes.Status200OK)]
    public async Task<ActionResult<ConsoleNotificationsDto>> GetAsync(GetConsoleNotificationsQuery query, CancellationToken cancellationToken)
    {
        // The handler's result is returned unchanged. With the default output formatters, a null
        // result is written as 204 rather than 200.
        ConsoleNotificationsDto result = await _mediator.Send(query, cancellationToken);
        return Ok(result);
    }
}
