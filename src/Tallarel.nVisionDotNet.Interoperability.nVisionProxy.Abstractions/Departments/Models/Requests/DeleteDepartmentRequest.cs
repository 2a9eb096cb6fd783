/*
 * Request to delete the department with the given id, sent with the session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests
{
    public class DeleteDepartmentRequest : RequestBase
    {
        public required int Id { get; init; }
    }
}
