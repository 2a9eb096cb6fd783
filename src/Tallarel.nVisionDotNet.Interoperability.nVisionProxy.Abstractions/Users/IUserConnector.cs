/*
 * Declares user reads and account flows: lookup by integer id, listing, activation, password
 * change, clear, reset and set, reset token validation, profile complement and end-user creation.
 * Each flow returns GenericResponse typed by its own error enum. Only creation and reset add a
 * second type argument, RemoteUser and ResetPasswordResult.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
public interface IUserConnector
{
    Task<RemoteUser> GetUserByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<UserListResult> GetUsersAsync(CancellationToken cancellationToken = default);
    Task<GenericResponse<ActivateUserError>> ActivateUserAsync(ActivateUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ChangePasswordError>> ChangePasswordAsync(ChangePasswordRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Pairs ClearPasswordRequest with ClearTokenError, not with an enum named after the method.
    /// </summary>
    Task<GenericResponse<ClearTokenError>> ClearPasswordAsync(ClearPasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ComplementUserError>> ComplementUserAsync(ComplementUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<CreateEndUserError, RemoteUser>> CreateEndUserAsync(CreateEndUserRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Among the reset flows, only this one carries a result type. SetNewPasswordAsync and
    /// ValidatePasswordResetTokenAsync return just their error enum.
    /// </summary>
    Task<GenericResponse<ResetPasswordError, ResetPasswordResult>> ResetPasswordAsync(ResetPasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<SetNewPasswordError>> SetNewPasswordAsync(SetNewPasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ValidatePasswordResetTokenError>> ValidatePasswordResetTokenAsync(ValidatePasswordResetTokenRequest request, CancellationToken cancellationToken = default);
}
