/*
 * Validates a request to edit a recent-file-operations widget and turns it into an updater that
 * holds only the fields that differ from the stored widget. Convert first checks the map or group
 * the filter refers to, and requires at least one file operation. It then loads the widget by key
 * and compares it field by field. Any field left unset on the updater is one the request does not
 * change. The new and old labels are always passed to the updater constructor.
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

internal class RecentFileOperationsWidgetUpdateConverter : IRestUpdateModelConverter<UpdateRecentFileOperationsWidget,
    BaseWidgetUpdater, Guid>
{
    private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
    private readonly INVisionGroupsService _nVisionGroupsService;
    private readonly IWidgetRepository _widgetRepository;

    public RecentFileOperationsWidgetUpdateConverter(IWidgetRepository widgetRepository,
        IDevicesAtlasTreeService devicesAtlasTreeService, INVisionGroupsService nVisionGroupsService)
    {
        _devicesAtlasTreeService = devicesAtlasTreeService;
        _nVisionGroupsService = nVisionGroupsService;
        _widgetRepository = widgetRepository;
    }

    public BaseWidgetUpdater Convert(Guid pkey, UpdateRecentFileOperationsWidget restModel)
    {
        // The map lookup runs only for the Map filter with a non-null MapId, so a null MapId
        // passes unchecked.
        if (restModel.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Map)
        {
            if (restModel.MapId != null)
            {
                Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                    () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Map not found!"));
            }
        }

        // The group check needs a non-empty GroupType. A null GroupType makes the lifted
        // comparison false, so no lookup is made.
        if (restModel.FilterType == DomainModel.Dashboard.DataGuard.FilterType.Group 
            && (restModel.GroupType?.Length > 0))
        {
            Require.IsTrue(_nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId)
                                   != null,
                () => new ArgumentException<NewRecentlyConnectedDevicesWidget>("Group not found!"));
        }


        // Rejects a null or empty FileOperation list before the repository is read.
        Require.IsTrue(restModel.FileOperation != null && restModel.FileOperation.Any(),
            () => new ArgumentException<NewRecentFileOperationsWidget>("Field FileOperation is empty!"));
        
        // The explicit cast throws InvalidCastException if the key belongs to a widget of another
        // type.
        var domainModel = (DomainModel.Dashboard.DataGuard.RecentFileOperationsWidget)_widgetRepository.Get(pkey);
        var updater = new RecentFileOperationsWidgetUpdater(pkey, restModel.Label, domainModel.Label);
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

        // Flags MapId when both ids are set and differ, or when exactly one is set. For example,
        // stored 5 against requested null gives XOR true and clears the map, while two nulls leave
        // it untouched.
        if (domainModel.MapId.HasValue && restModel.MapId.HasValue && domainModel.MapId.Value != restModel.MapId.Value ||
            domainModel.MapId.HasValue ^ restModel.MapId.HasValue)
        {
            updater.MapId = PropertyUpdater<int?>.Update(restModel.MapId);
        }
        
        // The comparison ignores order. Stored {A, B} against requested [B, A] gives equal counts
        // and an empty Except, so no update is recorded; a null request counts as length 0.
        if (domainModel.IncludedFileOperations.Count() != (restModel.FileOperation?.Length ?? 0) ||
            domainModel.IncludedFileOperations.Except(restModel.FileOperation ?? Array.Empty<DomainModel.Dashboard.DataGuard.FileOperation>()).Any())
        {
            updater.FileOperation = PropertyUpdater<DomainModel.Dashboard.DataGuard.FileOperation[]>.Update(restModel.FileOperation);
        }

        if (domainModel.DeviceTrustLevel != restModel.DeviceTrustLevel)
        {
            updater.DeviceTrustLevel =
                PropertyUpdater<DomainModel.Dashboard.DataGuard.DeviceTrustLevel>.Update(restModel.DeviceTrustLevel);
        }

        // Applies the same count-plus-Except test as for file operations, here to device types.
        if (domainModel.IncludedDeviceTypes.Count() != restModel.DeviceTypes.Length ||
            domainModel.IncludedDeviceTypes.Except(restModel.DeviceTypes).Any())
        {
            updater.DeviceTypes =
                PropertyUpdater<DomainModel.Dashboard.DataGuard.DgDeviceType[]>.Update(restModel.DeviceTypes);
        }
        
        return updater;
    }
}
