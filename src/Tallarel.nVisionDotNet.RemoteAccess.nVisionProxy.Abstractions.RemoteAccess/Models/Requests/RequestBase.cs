/*
 * Abstract base that gives every request a required SessionToken, set at initialization.
 */
namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
public abstract class RequestBase
{
    public required string SessionToken { get; init; }
    
}
