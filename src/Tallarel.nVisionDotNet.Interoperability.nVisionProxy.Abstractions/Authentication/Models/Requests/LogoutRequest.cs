/*
 * Logout input carrying only the session id, which callers must set.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;

public class LogoutRequest
{
    public required string SessionId { get; init; }
}
