/*
 * Declares the authentication operations: listing domains, two login paths that each return
 * GenericResponse typed by their own error enum and a string, and logout. Every method takes an
 * optional cancellation token.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication;

public interface IAuthenticationConnector
{
    Task<string[]> GetDomainsAsync(CancellationToken cancellationToken = default);
    Task<GenericResponse<LoginUserError, string>> LoginUserAsync(LoginUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<LoginByCodeError, string>> LoginByCodeAsync(LoginByCodeRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns a bare Task, so logout yields no value or error enum, only completion or a faulted
    /// task.
    /// </summary>
    Task LogoutAsync(LogoutRequest request, CancellationToken cancellationToken = default);
}
