/*
 * Base for the device requests in this namespace; derived types must set the session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public abstract class RequestBase
    {
        public required string SessionToken { get; init; }
    }
}
