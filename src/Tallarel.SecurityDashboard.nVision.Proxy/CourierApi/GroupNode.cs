/*
 * Group plus its child nodes, forming the tree returned by the group-tree queries.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class GroupNode : Group
    {
        public GroupNode[] Nodes { get; set; }
    }
}
