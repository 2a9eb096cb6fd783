/*
 * Request pairing a department id with a name; both must be set at creation.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests
{
    public class EditDepartmentRequest : RequestBase
    {
        public required int Id { get; init; }
        public required string Name { get; init; }
    }
}
