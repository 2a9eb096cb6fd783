/*
 * Group linked upward through Parent rather than down to children; the chain ends at a null
 * Parent. SearchUsersGroups returns these.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class GroupNodeWithParent
    {
        [Required]
        public string GroupId { get; set; }

        [Required]
        public string GroupType { get; set; }

        [Required]
        public string Name { get; set; }

        public GroupNodeWithParent Parent { get; set; }
    }
}
