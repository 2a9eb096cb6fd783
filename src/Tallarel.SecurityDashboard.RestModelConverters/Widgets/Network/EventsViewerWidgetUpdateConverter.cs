/*
 * Turns an update request for an events-viewer widget into an updater that carries only the
 * changed properties. Convert first requires that the requested map exists and that at least one
 * importance is chosen. It then loads the stored widget by key and builds the updater from the
 * requested and stored labels. Importance and MapId are set on the updater only when they differ
 * from the stored values, so an unchanged property stays unset.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.Vision.Web.PropertyUpdater;
using EventsViewerWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.EventsViewerWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    internal class EventsViewerWidgetUpdateConverter : IRestUpdateModelConverter<UpdateEventsViewerWidget,
        BaseWidgetUpdater, Guid>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IWidgetRepository _widgetRepository;

        public EventsViewerWidgetUpdateConverter(IDevicesAtlasTreeService devicesAtlasTreeService,
            IWidgetRepository widgetRepository)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateEventsViewerWidget restModel)
        {
            // The map check runs first, so a request that fails both checks reports the map error.
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                () => new ArgumentException<UpdateEventsViewerWidget>("Map not found!", ExceptionType.Undefined));

            // A null importance array and an empty one are both rejected here.
            Require.IsTrue(restModel.Importance != null && restModel.Importance.Any(),
                () => new ArgumentException<NewEventsViewerWidget>("At least one importance must be selected!",
                    ExceptionType.Undefined));
            
            // The direct cast throws InvalidCastException if the key belongs to a widget of
            // another type.
            var widgetFromDb = (EventsViewerWidget)_widgetRepository.Get(pkey);

            var widget = new EventsViewerWidgetUpdater(pkey, restModel.Label, widgetFromDb.Label);

            // Except yields the stored importances missing from the request. For stored {A, B} and
            // requested {A}, it yields {B}, so there is a change. For requested {A, B, C}, it
            // yields nothing, and only the count test below catches the added C (2 against 3).
            var areRestModelImportancesDifferent =
                widgetFromDb.IncludedEventImportances.Except(restModel.Importance ?? Array.Empty<Shared.Network.EventImportance>()).Any();
            
            if (widgetFromDb.IncludedEventImportances.Count() != (restModel.Importance?.Length ?? 0) || areRestModelImportancesDifferent)
            {
                widget.Importance = PropertyUpdater<Shared.Network.EventImportance[]>.Update(restModel.Importance);
            }

            // The map has changed when both ids are present and differ, or when exactly one side
            // has a value. For example, a stored 5 with a requested null counts as a change.
            if (widgetFromDb.MapId.HasValue && restModel.MapId.HasValue && widgetFromDb.MapId.Value != restModel.MapId.Value || widgetFromDb.MapId.HasValue && !restModel.MapId.HasValue || !widgetFromDb.MapId.HasValue && restModel.MapId.HasValue)
            {
                widget.MapId = PropertyUpdater<int?>.Update(restModel.MapId);
            }

            return widget;
        }
    }
}
