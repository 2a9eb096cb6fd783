/*
 * Integer-keyed user group with a soft-delete flag and an Active Directory import flag. MemberOf
 * lists the groups this group belongs to, so groups can nest.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.Users
{
    public class UserGroup: IEntity<int>
    {
        public bool Deleted { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public virtual ICollection<UserGroup> MemberOf { get; set; }
        public string Name { get; set; }
    }
}
