/*
 * Builds an updater for a map widget. The stored widget is loaded by key and compared with the
 * request. The updater always gets both labels, and it gets MapId only when the requested map
 * differs from the stored one.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.Vision.Web.PropertyUpdater;
using MapWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.MapWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    internal class MapWidgetUpdateConverter : IRestUpdateModelConverter<UpdateMapWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public MapWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateMapWidget restModel)
        {
            // The direct cast throws InvalidCastException if the key belongs to a widget of
            // another type.
            var widgetFromDb = (MapWidget)_widgetRepository.Get(pkey);

            var widget = new MapWidgetUpdater(pkey, restModel.Label, widgetFromDb.Label);

            // Both ids are plain ints, so an equal value leaves MapId unset on the updater.
            if (widgetFromDb.MapId != restModel.MapId)
            {
                widget.MapId = PropertyUpdater<int>.Update(restModel.MapId);
            }

            return widget;
        }
    }
}
