/*
 * Request to add a department, which needs a name plus the session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests
{
    public class AddDepartmentRequest : RequestBase
    {
        public required string Name { get; init; }
    }
}
