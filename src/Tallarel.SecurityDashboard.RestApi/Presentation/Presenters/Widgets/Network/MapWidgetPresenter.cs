/*
 * Maps a domain map widget to its REST model by copying the identity, layout, lock, MapId and
 * timestamp fields. Unlike the other map-bearing widget presenters here, it sends only the MapId
 * and resolves no atlas tree node, so it needs no tree service.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network
{
    public class MapWidgetPresenter : IPresenter<MapWidget, RestModels.Widget.Network.MapWidget>
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public MapWidgetPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        /// <summary>
        /// Readonly is worked out by the access service on each call. The presentable and its
        /// Dashboard must be non-null.
        /// </summary>
        public RestModels.Widget.Network.MapWidget Present(MapWidget presentable)
        {
            return new RestModels.Widget.Network.MapWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                MapId = presentable.MapId,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
