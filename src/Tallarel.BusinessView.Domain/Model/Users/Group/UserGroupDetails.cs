/*
 * Domain view of a user group for presentation: core fields, the groups it belongs to and
 * contains, its supervisor and its user count.
 */
using Tallarel.BusinessView.DomainModel.Users;
using System.Collections.Generic;

namespace Tallarel.BusinessView.Domain.Model.Users.Group
{
    public class UserGroupDetails
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool HasSupervisorAccessToProductivity { get; set; }

        public ICollection<UserGroup> MemberOf { get; set; }

        public ICollection<UserGroup> Members { get; set; }

        public User SupervisorUser { get; set; }

        public int UsersCount { get; set; }
    }
}
