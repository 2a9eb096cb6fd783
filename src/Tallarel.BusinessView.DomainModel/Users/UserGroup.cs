/*
 * Int-keyed user group with a name, a description and an optional supervisor id. Flags mark
 * supervisor access to productivity data, import from Active Directory, and deletion. MemberOf and
 * Members link groups to other groups, so groups can contain groups.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    using System.Collections.Generic;
    using nVision.Web.DomainCore;

    public class UserGroup : IEntity<int>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool HasSupervisorAccessToProductivity { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public bool Deleted { get; set; }
        public int? IdSupervisor { get; set; }
        public virtual ICollection<UserGroup> MemberOf { get; set; }
        public virtual ICollection<UserGroup> Members { get; set; }
    }
}
