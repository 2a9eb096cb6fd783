/*
 * Looks up nodes in the devices atlas tree fetched from the remote module. GetDevicesAtlasTreeNode
 * walks the tree depth first with an explicit stack and returns the first matching node or null.
 * CheckIfMapExists is that lookup compared with null. Every lookup fetches the whole tree again.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class DevicesAtlasTreeService : IDevicesAtlasTreeService
{
    private readonly IDevicesAtlasTreeRemoteModule _devicesAtlasTreeRemoteModule;

    public DevicesAtlasTreeService(IDevicesAtlasTreeRemoteModule devicesAtlasTreeRemoteModule)
    {
        _devicesAtlasTreeRemoteModule = devicesAtlasTreeRemoteModule;
    }

    public bool CheckIfMapExists(int? mapId)
    {
        return GetDevicesAtlasTreeNode(mapId) != null;
    }

    public AtlasTreeNode GetDevicesAtlasTree()
    {
        return _devicesAtlasTreeRemoteModule.GetDevicesAtlasTree();
    }

    /// <summary>
    /// With a null mapId the search returns the first node typed "atlas"; otherwise it returns the
    /// first node whose Id equals mapId. Ids are not compared when mapId is null.
    /// </summary>
    public AtlasTreeNode GetDevicesAtlasTreeNode(int? mapId)
    {
        var topDeviceAtlasNode = _devicesAtlasTreeRemoteModule.GetDevicesAtlasTree();

        var deviceAtlasNodeStack = new Stack<AtlasTreeNode>();
        deviceAtlasNodeStack.Push(topDeviceAtlasNode);

        while (deviceAtlasNodeStack.Any())
        {
            var node = deviceAtlasNodeStack.Pop();
            if (mapId == null)
            {
                if (node.Type == "atlas")
                {
                    return node;
                }
            }
            else if (mapId == node.Id)
            {
                return node;
            }

            if (node.Nodes != null)
            {
                foreach (var subNode in node.Nodes)
                {
                    // Children are popped in reverse order, so the last child of a node is
                    // searched first. For children [1, 2, 3], node 3 is visited before node 1.
                    deviceAtlasNodeStack.Push(subNode);
                }
            }
        }

        return null;
    }
}
