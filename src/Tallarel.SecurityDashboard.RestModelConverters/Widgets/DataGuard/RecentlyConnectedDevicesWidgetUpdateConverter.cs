/*
 * Validates a request to edit a recently-connected-devices widget and produces an updater holding
 * only the fields that differ from the stored widget. Convert checks the map or group the filter
 * refers to and requires at least one device type. It then loads the widget by key and compares
 * filter type, group type, group id, map, trust level and device types in turn. The new and old
 * labels go to the updater constructor unconditionally.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard;

internal class RecentlyConnectedDevicesWidgetUpdateConverter : IRestUpdateModelConverter<UpdateRecentlyConnectedDevicesWidget,
    BaseWidgetUpdater, Guid>
{
    private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
    private readonly INVisionGroupsService _nVisionGroupsService;
    private readonly IWidgetRepository _widgetRepository;

    public RecentlyConnectedDevicesWidgetUpdateConverter(IWidgetRepository widgetRepository,
        IDevicesAtlasTreeService devicesAtlasTreeService, INVisionGroupsService nVisionGroupsService)
    {
        _devicesAtlasTreeService = devicesAtlasTreeService;
        _nVisionGroupsService = nVisionGroupsService;
        _widgetRepository = widgetRepository;
    }

    public BaseWidgetUpdater Convert(Guid pkey, UpdateRecentlyConnectedDevicesWidget restModel)
    {
        // Only the Map filter with a non-null MapId triggers the existence check.
        if (restModel.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Map)
        {
            if (restModel.MapId != null)
            {
                Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                    () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Map not found!"));
            }
        }

        // Skipped when GroupType is null or empty, since null > 0 is false. GroupId is passed to
        // GetGroup as it is, even when null.
        if (restModel.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Group 
            && (restModel.GroupType?.Length > 0))
        {
            Require.IsTrue(_nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId)
                                   != null,
                () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Group not found!"));
        }

        // Requires at least one device type. This runs before the widget is loaded, so a request
        // that fails here never reaches the repository.
        Require.IsTrue(restModel.DeviceTypes.Any(),
            () => new ArgumentException<UpdateRecentlyConnectedDevicesWidget>("Field DeviceTypes is empty!"));

        // The cast throws InvalidCastException if the key names a widget of another type.
        var domainModel = (DomainModel.Dashboard.DataGuard.RecentlyConnectedDevicesWidget)_widgetRepository.Get(pkey);
        var updater = new RecentlyConnectedDevicesWidgetUpdater(pkey, restModel.Label, domainModel.Label);
        if (domainModel.FilterType != restModel.FilterType)
        {
            updater.FilterType = PropertyUpdater<DomainModel.Dashboard.DataGuard.FilterType>.Update(restModel.FilterType);
        }

        if (domainModel.GroupType != restModel.GroupType)
        {
            updater.GroupType = PropertyUpdater<string>.Update(restModel.GroupType);
        }

        if (domainModel.GroupId != restModel.GroupId)
        {
            updater.GroupId = PropertyUpdater<string>.Update(restModel.GroupId);
        }

        // True when both ids are set and differ (3 against 4) or when exactly one is set (3
        // against null). Two nulls leave MapId untouched.
        if (domainModel.MapId.HasValue && restModel.MapId.HasValue && domainModel.MapId.Value != restModel.MapId.Value ||
            domainModel.MapId.HasValue ^ restModel.MapId.HasValue)
        {
            updater.MapId = PropertyUpdater<int?>.Update(restModel.MapId);
        }
        
        if (domainModel.DeviceTrustLevel != restModel.DeviceTrustLevel)
        {
            updater.DeviceTrustLevel =
                PropertyUpdater<DomainModel.Dashboard.DataGuard.DeviceTrustLevel>.Update(restModel.DeviceTrustLevel);
        }

        // Equal counts plus an empty Except mean the same set regardless of order, so [X, Y]
        // against stored {Y, X} records nothing.
        if (domainModel.IncludedDeviceTypes.Count() != restModel.DeviceTypes.Length ||
            domainModel.IncludedDeviceTypes.Except(restModel.DeviceTypes).Any())
        {
            updater.DeviceTypes =
                PropertyUpdater<DomainModel.Dashboard.DataGuard.DgDeviceType[]>.Update(restModel.DeviceTypes);
        }
        
        return updater;
    }
}
