/*
 * Declares the remote user operations: activation, password change, clearing, reset and setting,
 * reset-token validation, complementing and creating end users, plus lookups by id and for all
 * users. Command results come wrapped in GenericResponse with an error enum specific to each
 * operation.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Users;

public interface IUserServerProxy : IDisposable
{
    /// <summary>
    /// The one-argument GenericResponse carries only an error type. CreateEndUser and ResetPassword
    /// use the two-argument form, which also carries a RemoteUser or a ResetPasswordResult.
    /// </summary>
    Task<GenericResponse<ActivateUserError>> ActivateUser(ActivateUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ChangePasswordError>> ChangePassword(ChangePasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ClearTokenError>> ClearPassword(ClearPasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ComplementUserError>> ComplementUser(ComplementUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<CreateEndUserError, RemoteUser>> CreateEndUser(CreateEndUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ResetPasswordError, ResetPasswordResult>> ResetPassword(ResetPasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<SetNewPasswordError>> SetNewPassword(SetNewPasswordRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<ValidatePasswordResetTokenError>> ValidatePasswordResetToken(ValidatePasswordResetTokenRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// The two lookups return their models directly, with no GenericResponse wrapper.
    /// </summary>
    Task<RemoteUser> GetUserById(int id, CancellationToken cancellationToken = default);
    Task<UserListResult> GetUsers(CancellationToken cancellationToken = default);
}
