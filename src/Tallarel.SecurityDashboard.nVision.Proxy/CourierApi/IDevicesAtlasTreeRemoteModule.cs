/*
 * Remote calls that return the device atlas tree root or one map's view, given a map id and
 * minimum and maximum sizes.
 */
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public interface IDevicesAtlasTreeRemoteModule
    {
        AtlasTreeNode GetDevicesAtlasTree();

        MapData GetMapView(int mapId, int minMapWidth, int minMapHeight, int maxMapWidth, int maxMapHeight);
    }
}
