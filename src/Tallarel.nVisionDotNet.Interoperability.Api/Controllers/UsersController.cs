/*
 * Exposes user endpoints under two route prefixes. Reads are sent as queries through the mediator,
 * and setting changes as commands. Activation and password changes go straight to the user
 * service, and thumbnail bytes come from the thumbnail store. Endpoints under "me" take the user
 * id or session token from the injected call context, not from the request, so they act on the
 * caller.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Services;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

[ApiController]
[Route("api/users")]
[Route("v1/service/users")]
public class UsersController : ControllerBase
{
    private readonly IUserService _userService;
    private readonly IUserThumbnail _userThumbnail;
    private readonly IMediator _mediator;
    private readonly CallContext _callContext;

    public UsersController(
        IUserService userService,
        IUserThumbnail userThumbnail,
        IMediator mediator,
        CallContext callContext)
    {
        _userService = userService;
        _userThumbnail = userThumbnail;
        _mediator = mediator;
        _callContext = callContext;
    }

    /// <summary>
    /// The "~/" route ignores the class prefixes, so this action answers at v1/users as well as at
    /// GET on each class prefix.
    /// </summary>
    [HttpGet("~/v1/users")]
    [HttpGet]
    [Authorize]
    [ProducesResponseType(200, Type = typeof(PageResultV2<UserDto>))]
    public async Task<ActionResult<PageResultV2<UserDto>>> GetAll(GetUsersQuery query, CancellationToken cancellationToken)
    {
        var result = await _mediator.Send(query, cancellationToken);

        return Ok(result);
    }

    /// <summary>
    /// This action carries no [Authorize], so it runs without a signed-in user unless a global
    /// policy requires one. The activation token in the body is the only input passed on.
    /// </summary>
    [HttpPost]
    [Route("activate")]
    [ProducesResponseType(204)]
    [ProducesResponseType(400)]
    public async Task<ActionResult> ActivateUserAsync([FromBody] ActivateUserRequest model, CancellationToken cancellationToken)
    {
        await _userService.ActivateUserAsync(model.ActivationToken, cancellationToken);

        return NoContent();
    }

    /// <summary>
    /// A null query result is thrown as UnauthorizedException instead of returning 404. The
    /// resulting status depends on exception handling outside this class.
    /// </summary>
    [HttpGet("~/v1/users/{id:int}")]
    [HttpGet]
    [Route("{id:int}")]
    [Authorize]
    [ProducesResponseType(200, Type = typeof(UserDto))]
    public async Task<ActionResult<UserDto>> GetUserById(GetUserByIdQuery query, CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response ?? throw new UnauthorizedException());
    }

    [HttpGet("me")]
    [Authorize]
    [ProducesResponseType(200, Type = typeof(UserDto))]
    public async Task<ActionResult<UserDto>> GetMeAsync(CancellationToken cancellationToken)
    {
        // This runs the same query as GetUserById, but the id comes from the call context, so a
        // caller can only fetch themselves here.
        var response = await _mediator.Send(new GetUserByIdQuery(_callContext.GetUserId()), cancellationToken);

        return Ok(response ?? throw new UnauthorizedException());
    }

    [HttpGet("me/permissions")]
    [Authorize]
    [ProducesResponseType(200, Type = typeof(UserPermissionsDto))]
    public async Task<ActionResult<UserPermissionsDto>> GetMyPermissionsAsync(CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(new GetUserPermissionsByIdQuery(_callContext.GetUserId()), cancellationToken);

        return Ok(response);
    }

    [HttpGet("me/configuration")]
    [Authorize]
    [ProducesResponseType(200, Type = typeof(UserConfiguration))]
    public async Task<ActionResult<UserConfiguration>> GetMyConfigurationAsync(CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(new GetUserConfigurationByIdQuery(_callContext.GetUserId()), cancellationToken);

        return Ok(response);
    }

    /// <summary>
    /// This action has no [Authorize]. The route hash works as a check value: the thumbnail is
    /// served only when it matches the user's stored hash.
    /// </summary>
    [HttpGet("{id:int}/thumbnail/{hash}")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    public async Task<ActionResult> GetThumbnailAsync(GetUserByIdQuery query, [FromRoute] string hash, CancellationToken cancellationToken)
    {
        var user = await _mediator.Send(query, cancellationToken);

        // A missing user, a blank stored hash or a mismatch all give the same 404. For example,
        // stored "abc" and route "abd" returns NotFound before the store is read.
        if (string.IsNullOrWhiteSpace(user?.ThumbnailPhotoHash) ||
            user.ThumbnailPhotoHash != hash)
        {
            return NotFound();
        }
        
        // The store is looked up by hash alone, which is safe to do once the hash has been matched
        // to this user above.
        var thumbnailBytes = await _userThumbnail.GetUserThumbnailAsync(hash);

        if (thumbnailBytes == null)
        {
            return NotFound();
        }
                
        // The "inline" disposition asks the browser to display the bytes rather than save them.
        // The content type stays generic octet-stream.
        var cd = new ContentDispositionHeaderValue("inline");

        Response.Headers[HeaderNames.ContentDisposition] = cd.ToString();
        
        return File(thumbnailBytes, "application/octet-stream");
    }

    [Authorize]
    [HttpPost]
    [Route("me/change-password")]
    [ProducesResponseType(204)]
    [ProducesResponseType(400)]
    [ProducesResponseType(403, Type = typeof(ErrorResponse<UserErrorCode>))]
    public async Task<ActionResult> ChangePasswordAsync([FromBody] ChangePasswordRequest model, CancellationToken cancellationToken)
    {
        // The current session token is passed along with both passwords. How the service uses it
        // is not visible from this class.
        await _userService.ChangePasswordAsync(_callContext.GetUserId(), model.OldPassword, model.NewPassword, _callContext.GetSessionToken(), cancellationToken);

        return NoContent();
    }

    /// <summary>
    /// Like activation, this action has no [Authorize]. The body token is the only credential it
    /// forwards.
    /// </summary>
    [HttpPost]
    [Route("clear-password")]
    [ProducesResponseType(204)]
    [ProducesResponseType(400)]
    public async Task<ActionResult> ClearPasswordAsync([FromBody] ClearPasswordRequest model, CancellationToken cancellationToken)
    {
        await _userService.ClearPasswordAsync(model.Token, cancellationToken);

        return NoContent();
    }

    [Authorize]
    [HttpGet("me/settings")]
    [ProducesResponseType(200, Type = typeof(UserSettingDto[]))]
    public async Task<ActionResult<IReadOnlyList<UserSettingDto>>> GetMySettingsAsync(CancellationToken cancellationToken)
    {
        // The query takes no user id, so the handler must resolve the caller itself.
        var response = await _mediator.Send(new GetMyUserSettingsQuery(), cancellationToken);

        return Ok(response);
    }

    [Authorize]
    [HttpGet("me/settings/{key}")]
    [ProducesResponseType(200, Type = typeof(UserSettingDto))]
    [ProducesResponseType(204)]
    public async Task<ActionResult<UserSettingDto>> GetMySettingAsync([FromRoute] string key, CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(new GetMyUserSettingByKeyQuery(key), cancellationToken);

        // A missing setting returns 204 with no body rather than 404, so clients must treat an
        // empty success as "not set".
        return response is null ? NoContent() : Ok(response);
    }

    [Authorize]
    [HttpPut("me/settings/{key}")]
    [ProducesResponseType(204)]
    [ProducesResponseType(400)]
    public async Task<ActionResult> SetMySettingAsync([FromRoute] string key, [FromBody] SetUserSettingRequest request, CancellationToken cancellationToken)
    {
        // The key comes from the route and only the value from the body, so a body cannot redirect
        // the write to another key.
        await _mediator.Send(new SetMyUserSettingCommand { Key = key, Value = request.Value }, cancellationToken);

        return NoContent();
    }

    [Authorize]
    [HttpDelete("me/settings/{key}")]
    [ProducesResponseType(204)]
    public async Task<ActionResult> DeleteMySettingAsync([FromRoute] string key, CancellationToken cancellationToken)
    {
        // This returns 204 whatever the command did, and a key that does not exist is not reported
        // here.
        await _mediator.Send(new DeleteMyUserSettingCommand { Key = key }, cancellationToken);

        return NoContent();
    }
}
