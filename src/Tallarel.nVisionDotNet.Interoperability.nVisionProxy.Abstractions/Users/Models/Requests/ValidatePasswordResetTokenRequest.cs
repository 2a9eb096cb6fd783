/*
 * Request carrying one token to validate, required at initialization.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class ValidatePasswordResetTokenRequest
{
    public required string Token { get; init; }
}
