/*
 * Recursive tree node: Nodes holds the child nodes, and GetDevicesAtlasTree returns the root of
 * this tree.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class AtlasTreeNode
    {
        public int? Id { get; set; }

        [Required]
        public string Name { get; set; }

        public AtlasTreeNode[] Nodes { get; set; }

        [Required]
        public string Type { get; set; }
    }
}
