/*
 * Validates a request for a recent-file-operations widget and builds the domain widget with a
 * fresh id, attached to the dashboard whose id the request gives. The base converter's shared
 * checks run first. Then the file operation list, the map or group filter target and the device
 * type list are checked in that order. The first failed check throws, and nothing is built. The
 * map check uses the injected atlas tree service and the group check uses the injected groups
 * service, while the dashboard repository comes from the base class.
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

using FilterType = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.FilterType;
using RecentFileOperationsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.RecentFileOperationsWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    public class NewRecentFileOperationsWidgetConverter
        : BaseWidgetConverter,
            IRestModelConverter<NewRecentFileOperationsWidget, RecentFileOperationsWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly INVisionGroupsService _nVisionGroupsService;

        public NewRecentFileOperationsWidgetConverter(
            IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            INVisionGroupsService nVisionGroupsService
        ) : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _nVisionGroupsService = nVisionGroupsService;
        }

        public RecentFileOperationsWidget Convert(NewRecentFileOperationsWidget restModel)
        {
            ValidateGeneralData(restModel);

            // Null and empty lists both fail here, so a built widget always includes at least one
            // file operation.
            Require.IsTrue(
                restModel.FileOperation != null && restModel.FileOperation.Any(),
                () => new ArgumentException<NewRecentFileOperationsWidget>("Field FileOperation is empty!")
            );

            // A map filter with no MapId passes without any lookup; only a supplied MapId must
            // exist.
            if (restModel.FilterType == FilterType.Map)
                if (restModel.MapId.HasValue)
                    Require.IsTrue(
                        _devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                        () => new ArgumentException<NewRecentFileOperationsWidget>("Map not found!")
                    );
            // A group filter with an empty GroupType likewise skips the lookup. Otherwise
            // GroupType and GroupId together must resolve to an existing group.
            if (restModel.FilterType == FilterType.Group && !string.IsNullOrEmpty(restModel.GroupType))
                Require.IsTrue(
                    _nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null,
                    () => new ArgumentException<NewRecentFileOperationsWidget>("Group not found!")
                );

            Require.IsTrue(
                restModel.DeviceTypes.Any(),
                () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Field DeviceTypes is empty!")
            );

            // Filter fields are copied as given whatever FilterType is, so a map filter can still
            // carry group values and the reverse.
            return new RecentFileOperationsWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                IncludedFileOperations = restModel.FileOperation,
                DeviceTrustLevel = restModel.DeviceTrustLevel,
                IncludedDeviceTypes = restModel.DeviceTypes,
                GroupId = restModel.GroupId,
                GroupType = restModel.GroupType,
                MapId = restModel.MapId,
                FilterType = restModel.FilterType
            };
        }
    }
}
