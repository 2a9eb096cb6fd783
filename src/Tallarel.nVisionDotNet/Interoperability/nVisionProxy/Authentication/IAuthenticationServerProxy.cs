/*
 * Declares the remote authentication operations that AuthenticationJsonRpcConnector calls through
 * its proxy. The proxy is disposable, and login results come back as a GenericResponse pairing an
 * error enum with a string value.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Authentication;

public interface IAuthenticationServerProxy : IDisposable
{
    /// <summary>
    /// Returns the domain names as a plain array, with no error wrapper.
    /// </summary>
    Task<string[]> GetDomains(CancellationToken cancellationToken = default);
    Task<GenericResponse<LoginUserError, string>> LoginUser(LoginUserRequest request, CancellationToken cancellationToken = default);
    Task<GenericResponse<LoginByCodeError, string>> LoginByCode(LoginByCodeRequest request, CancellationToken cancellationToken = default);
    Task Logout(LogoutRequest request, CancellationToken cancellationToken = default);
}
