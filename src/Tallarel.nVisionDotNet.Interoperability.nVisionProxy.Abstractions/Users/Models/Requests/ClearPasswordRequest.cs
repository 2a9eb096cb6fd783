/*
 * Request carrying one token, required at initialization.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class ClearPasswordRequest
{
    public required string Token { get; init; }
}
