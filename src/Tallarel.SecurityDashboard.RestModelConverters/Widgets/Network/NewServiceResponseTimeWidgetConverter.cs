/*
 * Converts a REST request for a new service response time widget into its domain type. It runs the
 * base-class checks, then three tests in order: the device must exist, the service must exist on
 * that same device, and the display range must be 900, 3600 or 86400. Any failed check throws an
 * ArgumentException naming the request type. On success the widget gets a new Guid and the
 * dashboard loaded by id.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using Tallarel.SecurityDashboard.Widgets;
using System.Linq;
using ServiceResponseTimeWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.ServiceResponseTimeWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    public class NewServiceResponseTimeWidgetConverter : BaseWidgetConverter, IRestModelConverter<NewServiceResponseTimeWidget, ServiceResponseTimeWidget>
    {
        /// <summary>
        /// Supplies the device and device service lists used during validation.
        /// </summary>
        private readonly INVisionDevicesContext _nVisionDevicesContext;


        public NewServiceResponseTimeWidgetConverter(
            IDashboardRepository dashboardRepository,
            INVisionDevicesContext nVisionDevicesContext,
            IWidgetFactory widgetFactory) : base(dashboardRepository, widgetFactory)
        {
            _nVisionDevicesContext = nVisionDevicesContext;
        }

        public ServiceResponseTimeWidget Convert(NewServiceResponseTimeWidget restModel)
        {
            ValidateGeneralData(restModel);

            // The device is checked before the service, so a missing device is reported as a
            // missing device rather than as a missing service.
            Require.IsTrue(_nVisionDevicesContext.NVisionDevices.Any(d => d.Id == restModel.DeviceId), () =>
              new ArgumentException<NewServiceResponseTimeWidget>($"Device with id {restModel.DeviceId} doesn't exist!",
                  ExceptionType.Undefined));

            // Because both ids must match, a service id from another device fails: for example,
            // service 5 on device 2 is rejected when the request has DeviceId 3.
            Require.IsTrue(_nVisionDevicesContext.NVisionDeviceServices.Any(d => d.Device.Id == restModel.DeviceId && d.Id == restModel.ServiceId), () =>
               new ArgumentException<NewServiceResponseTimeWidget>($"Service with id {restModel.ServiceId} doesn't exist on device {restModel.DeviceId}!",
                   ExceptionType.Undefined));

            Require.IsTrue(new[] { 900, 3600, 86400 }.Contains(restModel.DisplayRange), () =>
              new ArgumentException<NewServiceResponseTimeWidget>($"Value {restModel.DisplayRange} is invalid for DisplayRange!",
                  ExceptionType.Undefined));

            return new ServiceResponseTimeWidget
            {
                Id = System.Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                DisplayRange = restModel.DisplayRange,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                ServiceId = restModel.ServiceId,
                DeviceId = restModel.DeviceId
            };
        }
    }
}
