/*
 * Pairs a user with its group hierarchy tree, a flat list of subgroups and a root-group flag. The
 * REST mapper reads the user, the subgroups and the flag, and leaves the tree out.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group;

namespace Tallarel.BusinessView.Domain.Model.Users
{
    public class UserGroupMembershipDetails
    {
        public GroupHierarchyTreeNode<UserGroup> GroupsHierarchyTree { get; set; }
        public bool MemberOfRootGroup { get; set; }
        public List<UserGroup> SubGroups { get; set; }
        public User User { get; set; }
    }
}
