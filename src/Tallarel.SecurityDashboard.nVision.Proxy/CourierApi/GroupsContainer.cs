/*
 * Wraps a required Group array; GetUsersGroupPath returns one of these.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class GroupsContainer
    {
        [Required]
        public Group[] Nodes { get; set; }
    }
}
