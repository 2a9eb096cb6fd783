/*
 * Maps a domain software-configuration-changes widget to its REST model. Present resolves the
 * widget's MapId to an atlas tree node and turns it into a map model with the injected map
 * presenter. It copies the SoftwareEvent and SoftwareAuditStatus values along with the shared
 * identity, layout, lock and timestamp fields. The read-only flag comes from the access service on
 * each call rather than from the widget.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Inventory
{
    public class SoftwareConfigurationChangesWidgetPresenter : IPresenter<SoftwareConfigurationChangesWidget, RestModels.Widget.Inventory.SoftwareConfigurationChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<AtlasTreeNode, RestModels.Widget.NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public SoftwareConfigurationChangesWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IPresenter<AtlasTreeNode, RestModels.Widget.NVisionMap> nVisionMapPresenter)
        {
            _widgetAccessService = widgetAccessService;
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _nVisionMapPresenter = nVisionMapPresenter;
        }

        public RestModels.Widget.Inventory.SoftwareConfigurationChangesWidget Present(SoftwareConfigurationChangesWidget presentable)
        {
            // The node lookup runs first. The presentable and its Dashboard must be non-null
            // because both are dereferenced.
            var map = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);

            // SoftwareEvent and SoftwareAuditStatus are assigned directly, without conversion, so
            // the domain property types must stay assignable to the REST ones.
            return new RestModels.Widget.Inventory.SoftwareConfigurationChangesWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                SoftwareEvent = presentable.SoftwareEvent,
                SoftwareAuditStatus = presentable.SoftwareAuditStatus,
                Map = _nVisionMapPresenter.Present(map),
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
