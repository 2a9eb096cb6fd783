/*
 * Same upward Parent chain as GroupNodeWithParent, plus HasChildren and IsDataNode, with no
 * validation attributes; GetGroup returns it.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class GroupWithParent
    {
        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public bool HasChildren { get; set; }

        public bool IsDataNode { get; set; }

        public string Name { get; set; }

        public GroupWithParent Parent { get; set; }
    }
}
