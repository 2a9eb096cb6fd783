/*
 * Service over the device atlas tree: the whole tree, one node by nullable map id, or whether a
 * map id exists.
 */
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public interface IDevicesAtlasTreeService
    {
        AtlasTreeNode GetDevicesAtlasTree();

        AtlasTreeNode GetDevicesAtlasTreeNode(int? mapId);

        bool CheckIfMapExists(int? mapId);
    }
}
