/*
 * Base for the department requests in this namespace; derived types must set the session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests
{
    public abstract class RequestBase
    {
        public required string SessionToken { get; init; }
    }
}
