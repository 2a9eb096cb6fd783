/*
 * User group entry with settable members; the name, description, supervisor id and MemberOf ids
 * may be null, and the flags default to false.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models
{
    public class RemoteUserGroup
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public int? IdSupervisor { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public bool SupervisorAccessToActivity { get; set; }
        public IEnumerable<int>? MemberOf { get; set; }
    }
}
