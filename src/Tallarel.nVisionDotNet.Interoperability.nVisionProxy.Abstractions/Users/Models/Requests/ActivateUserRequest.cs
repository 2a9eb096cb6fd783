/*
 * Request carrying the activation token that user activation needs.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class ActivateUserRequest
{
    public required string ActivationToken { get; init; }
}
