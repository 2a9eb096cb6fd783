/*
 * Turns a domain hardware-configuration-changes widget into its REST model for the API response.
 * Present first resolves the widget's MapId to an atlas tree node through the devices atlas tree
 * service. It hands that node to the injected map presenter and copies the identity, layout, lock
 * and timestamp fields across unchanged. The read-only flag is not read from the widget; the
 * access service works it out on every call.
 */
using System.Linq;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Inventory
{
    public class HardwareConfigurationChangesWidgetPresenter : IPresenter<HardwareConfigurationChangesWidget, RestModels.Widget.Inventory.HardwareConfigurationChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<AtlasTreeNode, RestModels.Widget.NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public HardwareConfigurationChangesWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IPresenter<AtlasTreeNode, RestModels.Widget.NVisionMap> nVisionMapPresenter)
        {
            _widgetAccessService = widgetAccessService;
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _nVisionMapPresenter = nVisionMapPresenter;
        }

        /// <summary>
        /// The presentable and its Dashboard must be non-null, since both are dereferenced. The map
        /// lookup runs before the result is built, so if it throws, no result object is created.
        /// </summary>
        public RestModels.Widget.Inventory.HardwareConfigurationChangesWidget Present(HardwareConfigurationChangesWidget presentable)
        {
            var map = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);

            // ToArray copies the change group ids into a new array at this point, so later changes
            // to the domain collection do not reach the REST model, and a null collection throws
            // here.
            return new RestModels.Widget.Inventory.HardwareConfigurationChangesWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                HardwareConfigurationChanges = presentable.HardwareResourcesChangeGroupIds.ToArray(),
                Map = _nVisionMapPresenter.Present(map),
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
