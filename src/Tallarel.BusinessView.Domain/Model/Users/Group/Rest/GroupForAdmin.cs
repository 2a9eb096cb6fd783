/*
 * Admin REST view of a group: adds description, productivity access flag, ids of parent and member
 * groups, and user count to id, name and supervisor.
 */
using Tallarel.BusinessView.Domain.Model.Users.Rest;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    public class GroupForAdmin : SimpleGroupWithSupervisor
    {
        public string Description { get; set; }

        [Required]
        public bool HasSupervisorAccessToProductivity { get; set; }

        [Required]
        public int[] MemberOf { get; set; }

        [Required]
        public int[] Members { get; set; }

        [Required]
        public int UsersCount { get; set; }
    }
}
