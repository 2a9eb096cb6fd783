/*
 * Carries out password reset, new password, token validation and user complement requests by
 * calling the user connector and turning its error enums into exceptions through
 * ResultEnumErrorExtensions. Only ResetPasswordAsync raises web domain events. It picks a
 * module-specific event, hands it to the web domain event bus and then saves the unit of work
 * resolved under the "Interoperability" key, in that order. The other three methods only forward a
 * request and throw on error.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Extensions;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;
using Tallarel.nVisionDotNet.nVisionWebProxy.App.Extensions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.Services;

internal sealed class UserService(
    IUserConnector userConnector, 
    INVisionWebDomainEventBus nVisionWebDomainEventBus, 
    [FromKeyedServices("Interoperability")]IUnitOfWork unitOfWork) : IUserService
{
    /// <summary>
    /// A UserNotFound response becomes a not-found event for SmartTime and AdminCenter instead of
    /// an exception. For Helpdesk or any other module, it goes on to the error mapping in
    /// GetResult.
    /// </summary>
    public async Task ResetPasswordAsync(string userNameOrEmail, NVisionActiveModules module, string ipAddress, string operatingSystem, CancellationToken cancellationToken = default)
    {
        var response = await userConnector.ResetPasswordAsync(new ResetPasswordRequest { UserNameOrEmail = userNameOrEmail }, cancellationToken);

        if (response.Error == ResetPasswordError.UserNotFound)
        {
            switch (module)
            {
                case NVisionActiveModules.SmartTime:
                    await TriggerAndSave(new Abstractions.SmartTime.Users.PasswordResetUserNotFound(userNameOrEmail, ipAddress, operatingSystem), cancellationToken);
                    return;
                case NVisionActiveModules.AdminCenter:
                    await TriggerAndSave(new Abstractions.AdminCenter.Users.PasswordResetUserNotFound(userNameOrEmail, ipAddress, operatingSystem), cancellationToken);
                    return;
            }
        }

        // From here the response is expected to hold a result. Any error is passed to
        // ThrowException, which throws for every value.
        var result = response.GetResult(e => e.ThrowException());

        // A result without a reset token is refused, so no event is ever raised with an empty
        // token.
        if (string.IsNullOrEmpty(result.PasswordResetToken))
        {
            throw new NotSupportedException();
        }

        switch (module)
        {
            case NVisionActiveModules.SmartTime:
                await TriggerAndSave(new Abstractions.SmartTime.Users.PasswordResetRequested(result.UserId, result.PasswordResetToken, ipAddress, operatingSystem), cancellationToken);
                break;
            // The Helpdesk event carries only the user id and token; the IP address and operating
            // system are not passed on.
            case NVisionActiveModules.Helpdesk:
                await TriggerAndSave(new Abstractions.Helpdesk.Users.PasswordResetRequested(result.UserId, result.PasswordResetToken), cancellationToken);
                break;
            case NVisionActiveModules.AdminCenter:
                await TriggerAndSave(new Abstractions.AdminCenter.Users.PasswordResetRequested(result.UserId, result.PasswordResetToken, ipAddress, operatingSystem), cancellationToken);
                break;
            // Any other module throws here, even though the connector call has already produced a
            // token.
            default:
                throw new ArgumentOutOfRangeException(nameof(module), module, null);
        }
    }

    public async Task SetNewPasswordAsync(string passwordResetToken, string newPassword, CancellationToken cancellationToken = default)
    {
        var response = await userConnector.SetNewPasswordAsync(new SetNewPasswordRequest { PasswordResetToken = passwordResetToken, NewPassword = newPassword },
            cancellationToken);

        response.ThrowIfError(e => e.ThrowException());
    }

    public async Task ValidatePasswordResetTokenAsync(string token, CancellationToken cancellationToken = default)
    {
        var response = await userConnector.ValidatePasswordResetTokenAsync(new ValidatePasswordResetTokenRequest { Token = token }, cancellationToken);

        response.ThrowIfError(e => e.ThrowException());
    }

    public async Task ComplementUserAsync(int userId, string fullName, string email, string newPassword,
        string reNewPassword, CancellationToken cancellationToken = default)
    {
        var response = await userConnector.ComplementUserAsync(new ComplementUserRequest
        {
            UserId = userId,
            FullName = fullName,
            Email = email,
            NewPassword = newPassword,
            ReNewPassword = reNewPassword
        }, cancellationToken);

        // userId is passed along so that a UserNotFound error can become a NotFoundException
        // naming that id.
        response.ThrowIfError(e => e.ThrowException(userId));
    }

    /// <summary>
    /// Triggers the event first and then awaits SaveChangesAsync on the keyed unit of work. The
    /// constraint limits it to reference types implementing INVisionWebDomainEvent.
    /// </summary>
    private async Task TriggerAndSave<TNVisionWebDomainEvent>(TNVisionWebDomainEvent nVisionWebDomainEvent, CancellationToken cancellationToken)
        where TNVisionWebDomainEvent : class, INVisionWebDomainEvent
    {
        nVisionWebDomainEventBus.Trigger(nVisionWebDomainEvent);
        await unitOfWork.SaveChangesAsync(cancellationToken);
    }
}
