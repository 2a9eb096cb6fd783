/*
 * Department entry with an id, a map id and a name, all required and fixed after initialization.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses
{
    public class Department
    {
        public required int Id { get; init; }
        public required int MapId { get; init; }
        public required string Name { get; init; }
    }
}
