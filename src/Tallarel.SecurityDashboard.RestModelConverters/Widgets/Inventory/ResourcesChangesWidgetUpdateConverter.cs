/*
 * Turns an update request for a resources-changes widget into a ResourcesChangesWidgetUpdater.
 * Convert loads the stored widget by key, casts it to the domain type and passes both labels to
 * the updater. It adds a map id update only when the map differs.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.Vision.Web.PropertyUpdater;
using ResourcesChangesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory.ResourcesChangesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Inventory
{
    internal class ResourcesChangesWidgetUpdateConverter : IRestUpdateModelConverter<UpdateResourcesChangesWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public ResourcesChangesWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateResourcesChangesWidget restModel)
        {
            // The cast throws InvalidCastException if the key belongs to a widget of another type.
            var currentWidget = (ResourcesChangesWidget)_widgetRepository.Get(pkey);

            var result = new ResourcesChangesWidgetUpdater(pkey, restModel.Label, currentWidget.Label);

            // Changed means both ids are set and differ, or exactly one is set. For example,
            // stored 3 and requested 7 gives Update(7), stored 3 and requested null gives
            // Update(null), and both null gives nothing.
            if ((currentWidget.MapId.HasValue && restModel.MapId.HasValue && currentWidget.MapId.Value != restModel.MapId.Value) || (currentWidget.MapId.HasValue != restModel.MapId.HasValue))
            {
                result.MapId = PropertyUpdater<int?>.Update(restModel.MapId);
            }

            return result;
        }
    }
}
