/*
 * Forwards user account actions (activation, password change and password clearing) to
 * IUserConnector, wrapping the arguments in request objects. Each method builds its request,
 * awaits the connector with the caller's cancellation token, then passes the result to
 * ThrowIfError with a callback that calls ThrowException on the error. No state is kept beyond the
 * injected connector.
 */
using Tallarel.nVisionDotNet.Interoperability.App.Users.Extensions;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Extensions;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Services;

internal sealed class UserService(IUserConnector userConnector)
    : IUserService
{
    public async Task ActivateUserAsync(string activationToken, CancellationToken cancellationToken = default)
    {
        var result = await userConnector.ActivateUserAsync(
            new ActivateUserRequest { ActivationToken = activationToken },
            cancellationToken);

        // Nothing is returned, so a caller can learn of a failure only through an exception raised
        // from the error callback.
        result.ThrowIfError(e => e.ThrowException());
    }

    public async Task ChangePasswordAsync(int userId, string oldPassword, string newPassword, string sessionId, CancellationToken cancellationToken = default)
    {
        var result = await userConnector.ChangePasswordAsync(
            new ChangePasswordRequest
            {
                UserId = userId,
                OldPassword = oldPassword,
                NewPassword = newPassword,
                SessionId = sessionId
            },
            cancellationToken);

        result.ThrowIfError(e => e.ThrowException());
    }

    public async Task ClearPasswordAsync(string token, CancellationToken cancellationToken = default)
    {
        var result = await userConnector.ClearPasswordAsync(new ClearPasswordRequest { Token = token }, cancellationToken);
        result.ThrowIfError(e => e.ThrowException());
    }
}
