/*
 * Accepts a log entry posted by the frontend, passes its JsonLog text to the frontend logging
 * service, and answers 204 with no body.
 */
using Tallarel.nVisionDotNet.Interoperability.App.FrontendLogger.Services;
using Tallarel.nVisionDotNet.Interoperability.Contracts.FrontendLogger;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

[Route("v1/frontend-logger")]
[ApiController]
public class FrontendLoggerController : ControllerBase
{
    /// <summary>
    /// Injected as the concrete class, so the container must register FrontendLoggingService itself
    /// rather than an interface.
    /// </summary>
    private readonly FrontendLoggingService _frontendLoggingService;

    public FrontendLoggerController(FrontendLoggingService frontendLoggingService)
    {
        _frontendLoggingService = frontendLoggingService;
    }

    [HttpPost]
    [Route("")]
    [ProducesResponseType(204)]
    [ProducesResponseType(400)]
    public ActionResult AddNewLog([FromBody] FrontendLogDto frontendLogDto)
    {
        _frontendLoggingService.Log(frontendLogDto.JsonLog);
        
        return NoContent();
    }
}
