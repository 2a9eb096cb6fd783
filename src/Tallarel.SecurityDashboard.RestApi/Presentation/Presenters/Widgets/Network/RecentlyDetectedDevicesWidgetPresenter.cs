/*
 * Maps a domain recently-detected-devices widget to its REST model. Present resolves the widget's
 * MapId to an atlas tree node through the devices atlas tree service and turns it into a map model
 * with the injected map presenter. It also copies the identity, layout, lock and timestamp fields.
 * The read-only flag comes from the access service per call.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class RecentlyDetectedDevicesWidgetPresenter : IPresenter<RecentlyDetectedDevicesWidget, RestModels.Widget.Network.RecentlyDetectedDevicesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<AtlasTreeNode, RestModels.Widget.NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        /// <summary>
        /// Takes the map presenter before the tree service, the reverse of the inventory
        /// presenters' parameter order. This matters to any code that constructs the class
        /// directly.
        /// </summary>
        public RecentlyDetectedDevicesWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IPresenter<AtlasTreeNode, RestModels.Widget.NVisionMap> nVisionMapPresenter,
            IDevicesAtlasTreeService devicesAtlasTreeService)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionMapPresenter = nVisionMapPresenter;
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public RestModels.Widget.Network.RecentlyDetectedDevicesWidget Present(RecentlyDetectedDevicesWidget presentable)
        {
            // The node is fetched before the result is built and handed to the map presenter
            // unchanged. The presentable and its Dashboard are dereferenced, so they must be
            // non-null.
            var map = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);

            return new RestModels.Widget.Network.RecentlyDetectedDevicesWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime,
                Map = _nVisionMapPresenter.Present(map)
            };
        }
    }
}
