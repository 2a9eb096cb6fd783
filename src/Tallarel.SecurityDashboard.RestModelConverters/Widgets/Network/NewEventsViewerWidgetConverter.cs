/*
 * Converts a REST request for a new events viewer widget into the domain type. It runs the
 * base-class checks, requires the map id to be known to the atlas tree service and at least one
 * importance to be chosen, then builds the widget on the dashboard fetched by id.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;
using System.Linq;
using EventsViewerWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.EventsViewerWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    public class NewEventsViewerWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewEventsViewerWidget, EventsViewerWidget>
    {
        /// <summary>
        /// Used only to confirm that the requested map exists.
        /// </summary>
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        public NewEventsViewerWidgetConverter(
            IDashboardRepository dashboardRepository,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IWidgetFactory widgetFactory) : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public EventsViewerWidget Convert(NewEventsViewerWidget restModel)
        {
            ValidateGeneralData(restModel);

            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId), () =>
                 new ArgumentException<NewEventsViewerWidget>($"Map not found!", ExceptionType.Undefined));

            // A null list and an empty list both fail; the null test comes first, so Any is never
            // called on null.
            Require.IsTrue(restModel.Importance != null && restModel.Importance.Any(), () =>
                 new ArgumentException<NewEventsViewerWidget>($"At least one importance must be selected!", ExceptionType.Undefined));


            // A fresh Guid gives the widget its identity, and the map id and importances checked
            // above are carried over onto it.
            return new EventsViewerWidget
            {
                Id = System.Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                IncludedEventImportances = restModel.Importance,
                MapId = restModel.MapId
            };
        }
    }
}
