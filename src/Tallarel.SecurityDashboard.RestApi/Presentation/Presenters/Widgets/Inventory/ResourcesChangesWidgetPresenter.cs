/*
 * Maps a domain resources-changes widget to its REST model. Present looks up the atlas tree node
 * for the widget's MapId and passes it to the injected map presenter. It copies the identity,
 * layout, lock and timestamp fields straight across, and the access service decides the read-only
 * flag on each call.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Inventory
{
    public class ResourcesChangesWidgetPresenter : IPresenter<ResourcesChangesWidget, RestModels.Widget.Inventory.ResourcesChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<AtlasTreeNode, NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public ResourcesChangesWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IPresenter<AtlasTreeNode, NVisionMap> nVisionMapPresenter)
        {
            _widgetAccessService = widgetAccessService;
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _nVisionMapPresenter = nVisionMapPresenter;
        }

        public RestModels.Widget.Inventory.ResourcesChangesWidget Present(ResourcesChangesWidget presentable)
        {
            // The presentable and its Dashboard are both dereferenced, so neither may be null. The
            // tree node is fetched before the result is built and goes to the map presenter as
            // returned.
            var map = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);

            // Domain Locked is carried over under the REST name LockedFreemium, and Readonly comes
            // from the access service rather than from the widget.
            return new RestModels.Widget.Inventory.ResourcesChangesWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Map = _nVisionMapPresenter.Present(map),
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
