/*
 * Builds the REST form of a recent-file-operations widget by combining its stored settings with
 * data looked up at presentation time. The group is fetched by GroupType and GroupId from the
 * groups service and converted by the group presenter. The devices atlas tree node for MapId is
 * fetched from the tree service and converted by the map presenter. The widget access service
 * decides the Readonly flag, so presenting each widget makes these service calls once.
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
    public class RecentFileOperationsWidgetPresenter: IPresenter<RecentFileOperationsWidget, RestWidgetLib.RecentFileOperationsWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IPresenter<GroupWithParent, NVisionGroupWithParent> _nVisionGroupPresenter;
        private readonly INVisionGroupsService _nVisionGroupsService;
        private readonly IPresenter<AtlasTreeNode, NVisionMap> _nVisionMapPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public RecentFileOperationsWidgetPresenter(IWidgetAccessService widgetAccessService,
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

        public RestWidgetLib.RecentFileOperationsWidget Present(RecentFileOperationsWidget presentable)
        {
            // The map node is fetched before the model is built, and whatever the tree service
            // returns for MapId goes unchanged to the map presenter.
            var devicesMapNode = _devicesAtlasTreeService.GetDevicesAtlasTreeNode(presentable.MapId);
            // Included device types and file operations are copied into arrays, and the domain
            // Locked flag is exposed as LockedFreemium; Dashboard must be non-null because
            // DashboardId reads presentable.Dashboard.Id.
            return new RestWidgetLib.RecentFileOperationsWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,

                Group = _nVisionGroupPresenter.Present(_nVisionGroupsService.GetGroup(presentable.GroupType, presentable.GroupId)),
                Map = _nVisionMapPresenter.Present(devicesMapNode),
                DeviceTrustLevel = presentable.DeviceTrustLevel,
                DeviceTypes = presentable.IncludedDeviceTypes.ToArray(),
                FileOperation = presentable.IncludedFileOperations.ToArray(),
                Column = presentable.Column,
                FilterType = presentable.FilterType,

                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),

                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
