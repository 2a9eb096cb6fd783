using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Api.Authentication;
using Tallarel.nVisionDotNet.Common.Contracts;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Services;
using Tallarel.nVisionDotNet.Interoperability.App.Authentication.Services;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Authentication;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

/// <summary>
/// Both route prefixes reach every action, so a change to one action affects clients on either
/// path.
/// </summary>
[ApiController]
[Route("v1/service/authentications")]
[Route("api/authentication")]
public class AuthenticationController : ControllerBase
{
    private readonly IAuthenticationService _authenticationService;
    private readonly IUserSessionCacheService _userSessionCacheService;
    private readonly CallContext _callContext;

    public AuthenticationController(
        IAuthenticationService authenticationService,
        IUserSessionCacheService userSessionCacheService,
        CallContext callContext)
    {
        _authenticationService = authenticationService;
        _userSessionCacheService = userSessionCacheService;
        _callContext = callContext;
    }

    /// <summary>
    /// Authenticates a user with the provided credentials and returns a session.
    /// On success, a session cookie is set on the response and the response body
    /// contains the session ID.
    /// </summary>
    /// <param name="model">The login request containing username, password, and optional domain.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>201 Created with the new session ID, 401 on invalid credentials, 403 on non-username/password validation failure (with errorCode).</returns>
    [HttpPost]
    [Route("")]
    [ProducesResponseType(StatusCodes.Status201Created, Type = typeof(GetItem<string>))]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [ProducesResponseType(StatusCodes.Status401Unauthorized)]
    [ProducesResponseType(StatusCodes.Status403Forbidden, Type = typeof(ErrorResponse<AuthenticationErrorCode>))]
    public async Task<ActionResult> AuthenticateAsync([FromBody] AuthenticationRequest model, CancellationToken cancellationToken)
    {
        var sessionId = await _authenticationService.LoginUserAsync(
            model.Login,
            model.Password,
            model.Domain,
            false,
            cancellationToken);

        // A null or empty session id is the only failure checked here, and it is answered with
        // 401.
        if (string.IsNullOrEmpty(sessionId))
        {
            return Unauthorized();
        }

        // The cookie goes on the response before the result, so it is sent in the same 201.
        Response.SetSessionCookie(Request, sessionId);
        // Created gets an empty location, so the session id is only in the body.
        return Created(string.Empty, new GetItem<string>
        {
            Id = sessionId
        });
    }

    /// <summary>
    /// Logs out the session identified by <paramref name="id"/> and clears the
    /// session cookie. Returns 400 if <paramref name="id"/> does not match the
    /// session in the inbound session cookie.
    /// </summary>
    /// <param name="id">The session ID to log out.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>204 No Content on success, 400 if the supplied ID does not match the caller's session.</returns>
    [HttpDelete]
    [Authorize]
    [Route("{id}")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    public async Task<ActionResult> LogOutAsync([FromRoute] string id, CancellationToken cancellationToken)
    {
        // Only the caller's own session may be ended. A different id, or a caller with no session
        // token, gets 400 and nothing is logged out.
        if (_callContext.SessionToken != id)
        {
            return BadRequest();
        }

        // Order is service logout, then cache, then cookie. If LogoutAsync throws, the cached
        // entry and the cookie stay as they were.
        await _authenticationService.LogoutAsync(id, cancellationToken);
        _userSessionCacheService.Clear(id);
        Response.ClearSessionCookie(Request);
        return NoContent();
    }

    /// <summary>
    /// Logs out the calling session resolved from the inbound session cookie and
    /// clears the session cookie. Returns 400 if no session cookie is present.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>204 No Content on success, 400 if the request has no session cookie.</returns>
    [HttpDelete]
    [Authorize]
    [Route("")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    public async Task<ActionResult> LogOutAsync(CancellationToken cancellationToken)
    {
        // Same steps as the id overload, but the id comes from the caller's own session token.
        var id = _callContext.SessionToken;
        // A missing or empty token gives 400 before any logout work.
        if (string.IsNullOrEmpty(id))
        {
            return BadRequest();
        }

        await _authenticationService.LogoutAsync(id, cancellationToken);
        _userSessionCacheService.Clear(id);
        Response.ClearSessionCookie(Request);
        return NoContent();
    }
}
