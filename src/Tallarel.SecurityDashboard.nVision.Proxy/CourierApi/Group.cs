/*
 * Flat group entry with type, id, name and two flags, used as the element of
 * GroupsContainer.Nodes.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class Group
    {
        [Required]
        public string GroupType { get; set; } = "";

        public string GroupId { get; set; }

        [Required]
        public bool HasChildren { get; set; }

        [Required]
        public bool IsDataNode { get; set; }

        public string Name { get; set; }
    }
}
