/*
 * Validates a request for a recently-connected-devices widget and builds the domain widget with a
 * new id on the requested dashboard. After the base converter's shared checks, it requires at
 * least one device type. It then checks the map or group filter target against the injected atlas
 * tree and groups services. Any failed check throws before anything is built. Unlike the file
 * operations converter, it checks device types before the filter and has no file operation list.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.Widgets;
using RecentlyConnectedDevicesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.RecentlyConnectedDevicesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    public class NewRecentlyConnectedDevicesWidgetConverter
        : BaseWidgetConverter,
            IRestModelConverter<NewRecentlyConnectedDevicesWidget, RecentlyConnectedDevicesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly INVisionGroupsService _nVisionGroupsService;

        public NewRecentlyConnectedDevicesWidgetConverter(
            IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            INVisionGroupsService nVisionGroupsService
        ) : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _nVisionGroupsService = nVisionGroupsService;
        }

        public RecentlyConnectedDevicesWidget Convert(NewRecentlyConnectedDevicesWidget restModel)
        {
            ValidateGeneralData(restModel);

            // Device types are checked first here, so a request without them fails before any map
            // or group lookup is made.
            Require.IsTrue(
                restModel.DeviceTypes.Any(),
                () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Field DeviceTypes is empty!")
            );

            // Only a supplied MapId is looked up; a map filter without one is accepted.
            if (restModel.FilterType == FilterType.Map)
                if (restModel.MapId.HasValue)
                    Require.IsTrue(
                        _devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                        () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Map not found!")
                    );
            // The group lookup runs only when GroupType is non-empty, and it needs GroupType and
            // GroupId together to match an existing group.
            if (restModel.FilterType == FilterType.Group && !string.IsNullOrEmpty(restModel.GroupType))
                Require.IsTrue(
                    _nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null,
                    () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Group not found!")
                );

            // Every filter field is copied regardless of FilterType. Id comes from Guid.NewGuid,
            // so each conversion yields a distinct widget.
            return new RecentlyConnectedDevicesWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                DeviceTrustLevel = restModel.DeviceTrustLevel,
                IncludedDeviceTypes = restModel.DeviceTypes,
                GroupType = restModel.GroupType,
                FilterType = restModel.FilterType,
                GroupId = restModel.GroupId,
                MapId = restModel.MapId
            };
        }
    }
}
