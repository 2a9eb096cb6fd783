/*
 * Base for the configuration requests in this namespace; every derived request must set the
 * session token when it is created.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;

public abstract class RequestBase
{
    public required string SessionToken { get; init; }
}
