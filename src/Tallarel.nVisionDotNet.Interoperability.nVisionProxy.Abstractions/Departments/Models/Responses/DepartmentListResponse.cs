/*
 * Wraps the department entries in one required collection.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses
{
    public class DepartmentListResponse
    {
        public required ICollection<Department> List { get; init; }
    }
}
