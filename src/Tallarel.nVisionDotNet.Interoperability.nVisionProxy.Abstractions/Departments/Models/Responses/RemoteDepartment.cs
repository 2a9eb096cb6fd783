/*
 * Department entry carrying only an id and a name, both required at creation.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses
{
    public class RemoteDepartment
    {
        public required int Id { get; init; }
        public required string Name { get; init; }
    }
}
