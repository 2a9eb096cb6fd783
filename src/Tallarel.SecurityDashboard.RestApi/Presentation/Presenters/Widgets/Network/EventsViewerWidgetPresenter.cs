/*
 * Presents a network events-viewer widget. It fetches the atlas tree node for the widget's MapId
 * from the devices atlas tree service, converts it through the map presenter, and copies the
 * selected event importances as an array alongside the common widget fields.
 */
using System.Linq;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class EventsViewerWidgetPresenter : IPresenter<DomainModel.Dashboard.Network.EventsViewerWidget, EventsViewerWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<AtlasTreeNode, NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public EventsViewerWidgetPresenter(IWidgetAccessService widgetAccessService,
            IPresenter<AtlasTreeNode, NVisionMap> nVisionMapPresenter, IDevicesAtlasTreeService devicesAtlasTreeService)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionMapPresenter = nVisionMapPresenter;
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public EventsViewerWidget Present(DomainModel.Dashboard.Network.EventsViewerWidget presentable)
        {
            // The map is looked up again on every Present call. Whatever the service returns for
            // an unknown MapId goes straight to the map presenter.
            var map = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);

            // IncludedEventImportances is copied with ToArray, so a null collection throws
            // ArgumentNullException and an empty one gives an empty Importance array.
            return new EventsViewerWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime,
                Map = _nVisionMapPresenter.Present(map),
                Importance = presentable.IncludedEventImportances.ToArray()
            };
        }
    }
}
