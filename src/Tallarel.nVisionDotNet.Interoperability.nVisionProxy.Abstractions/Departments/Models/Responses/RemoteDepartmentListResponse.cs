/*
 * Wraps the remote department entries in one required collection.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses
{
    public class RemoteDepartmentListResponse
    {
        public required ICollection<RemoteDepartment> List { get; init; }
    }
}
