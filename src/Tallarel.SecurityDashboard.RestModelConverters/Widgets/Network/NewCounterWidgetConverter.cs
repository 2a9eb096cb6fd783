/*
 * Turns a REST request for a new counter widget into a domain CounterWidget. After the shared
 * checks in the base class, it confirms that the device exists, that the counter belongs to that
 * device, and that the display range is allowed. It then builds the widget with a fresh id and the
 * dashboard loaded from the repository. Each check throws on failure, so no widget is returned for
 * bad input.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using System.Linq;
using Tallarel.SecurityDashboard.Widgets;
using CounterWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.CounterWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    public class NewCounterWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewCounterWidget, CounterWidget>
    {
        /// <summary>
        /// Queried for the device and device counter lists during validation.
        /// </summary>
        private readonly INVisionDevicesContext _nVisionDevicesContext;

        public NewCounterWidgetConverter(
            IDashboardRepository dashboardRepository,
            INVisionDevicesContext nVisionDevicesContext,
            IWidgetFactory widgetFactory) : base(dashboardRepository, widgetFactory)
        {
            _nVisionDevicesContext = nVisionDevicesContext;
        }

        public CounterWidget Convert(NewCounterWidget restModel)
        {
            // Base-class checks run first, so errors in the general data surface before any device
            // lookup.
            ValidateGeneralData(restModel);

            Require.IsTrue(_nVisionDevicesContext.NVisionDevices.Any(d => d.Id == restModel.DeviceId), () =>
              new NotFoundException<DomainModel.nVision.Device>(restModel.DeviceId, ExceptionType.Undefined));

            // Matching on both device id and counter id means that a counter which exists only on
            // another device is still rejected.
            Require.IsTrue(_nVisionDevicesContext.NVisionDeviceCounters.Any(d => d.Device.Id == restModel.DeviceId && d.Id == restModel.DeviceCounterId), () =>
                new ArgumentException<NewServiceResponseTimeWidget>($"Device counter with id {restModel.DeviceCounterId} doesn't exist on device {restModel.DeviceId}",
                    ExceptionType.Undefined));

            Require.IsTrue(new[] { 900, 3600, 86400 }.Contains(restModel.DisplayRange), () =>
                    new ArgumentException<NewCounterWidget>($"Value {restModel.DisplayRange} is invalid for DisplayRange!",
                        ExceptionType.Undefined));

            // A new Guid is generated here, so each call yields a distinct widget even for
            // identical requests.
            return new CounterWidget
            {
                Id = System.Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                DisplayRange = restModel.DisplayRange,
                DeviceId = restModel.DeviceId,
                DeviceCounterId = restModel.DeviceCounterId
            };
        }
    }
}
