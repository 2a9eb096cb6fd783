/*
 * Returns the map view for the widget's map from the remote devices atlas module. Locked
 * dashboards are refused first. Size bounds come from a MapWidgetOrdering when one is given.
 */
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.Ordering.Widget;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class MapDataService : IWidgetDataService<MapWidget>
{
    private readonly IDevicesAtlasTreeRemoteModule _devicesAtlasTreeRemoteModule;

    public MapDataService(IDevicesAtlasTreeRemoteModule devicesAtlasTreeRemoteModule)
    {
        _devicesAtlasTreeRemoteModule = devicesAtlasTreeRemoteModule;
    }

    public object GetData(MapWidget widget, object ordering)
    {
        Require.IsFalse(
            widget.Dashboard.Locked,
            () => new DashboardLockedException());

        // Only a MapWidgetOrdering supplies the four size bounds, passed in min-width, min-height,
        // max-width, max-height order.
        if (ordering is MapWidgetOrdering mapWidgetOrdering)
        {
            return _devicesAtlasTreeRemoteModule.GetMapView(
                widget.MapId,
                mapWidgetOrdering.MinMapWidth,
                mapWidgetOrdering.MinMapHeight,
                mapWidgetOrdering.MaxMapWidth,
                mapWidgetOrdering.MaxMapHeight);
        }

        // A null ordering, or an ordering of another type, sends all four bounds as zero.
        return _devicesAtlasTreeRemoteModule.GetMapView(widget.MapId, 0,0,0,0);
    }
}
