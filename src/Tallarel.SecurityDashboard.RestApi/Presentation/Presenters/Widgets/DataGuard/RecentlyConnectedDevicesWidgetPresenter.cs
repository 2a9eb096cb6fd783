/*
 * Builds the REST form of a recently-connected-devices widget by mixing its stored settings with
 * lookups made on every call. The group is resolved from GroupType and GroupId through the groups
 * service and then presented. The devices atlas tree node for MapId is fetched and presented as
 * the Map. Readonly comes from the widget access service. The steps match the
 * recent-file-operations presenter, but there is no file-operation filter.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.Widgets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;
using WidgetDomLib = Tallarel.SecurityDashboard.DomainModel.Dashboard.Widget;
using RestWidgetLib = Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.DataGuard
{
    public class RecentlyConnectedDevicesWidgetPresenter : IPresenter<RecentlyConnectedDevicesWidget, RestWidgetLib.RecentlyConnectedDevicesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<GroupWithParent, NVisionGroupWithParent> _nVisionGroupPresenter;
        private readonly INVisionGroupsService _nVisionGroupsService;
        private readonly IPresenter<AtlasTreeNode, NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public RecentlyConnectedDevicesWidgetPresenter(IWidgetAccessService widgetAccessService,
		    IPresenter<GroupWithParent, NVisionGroupWithParent> nVisionGroupPresenter,
			INVisionGroupsService nVisionGroupsService,
            IDevicesAtlasTreeService devicesAtlasTreeService,
			IPresenter<AtlasTreeNode, NVisionMap> nVisionMapPresenter)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionGroupPresenter = nVisionGroupPresenter;
            _nVisionGroupsService = nVisionGroupsService;
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _nVisionMapPresenter = nVisionMapPresenter;
        }

        public RestWidgetLib.RecentlyConnectedDevicesWidget Present(RecentlyConnectedDevicesWidget presentable)
        {
            // The map node is looked up first, and the map presenter receives whatever the tree
            // service returns for MapId.
            var devicesMapNode = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);
            // Row, Column, trust level and filter type are copied as stored, IncludedDeviceTypes
            // becomes an array and Locked is exposed as LockedFreemium; Dashboard must be non-null
            // because DashboardId reads its Id.
            return new RestWidgetLib.RecentlyConnectedDevicesWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,

                Group = _nVisionGroupPresenter.Present(_nVisionGroupsService.GetGroup(presentable.GroupType, presentable.GroupId)),
                Map = _nVisionMapPresenter.Present(devicesMapNode),
                DeviceTrustLevel = presentable.DeviceTrustLevel,
                DeviceTypes = presentable.IncludedDeviceTypes.ToArray(),
                FilterType = presentable.FilterType,

                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),

                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
