/*
 * Carries the one authorization code that a code-based login must supply when the request is
 * created.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;

public class LoginByCodeRequest
{
    public required string AuthorizationCode { get; init; }
}
