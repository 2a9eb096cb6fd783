/*
 * Builds a partial update for an existing service response time widget. It validates the display
 * range, loads and casts the stored widget, and sets the device, service and display range on the
 * updater only where the request differs from the stored values.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using System;
using System.Linq;
using ServiceResponseTimeWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.ServiceResponseTimeWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    class ServiceResponseTimeWidgetUpdateConverter : IRestUpdateModelConverter<UpdateServiceResponseTimeWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public ServiceResponseTimeWidgetUpdateConverter(
            IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateServiceResponseTimeWidget restModel)
        {
            // An unsupported range such as 1800 throws before the widget is loaded.
            Require.IsTrue(new[] { 900, 3600, 86400 }.Contains(restModel.DisplayRange), () =>
                  new ArgumentException<UpdateServiceResponseTimeWidget>($"Value {restModel.DisplayRange} is invalid for DisplayRange!",
                      ExceptionType.Undefined));

            // The cast throws if the key belongs to a widget of another type.
            var responseTimeWidget = (ServiceResponseTimeWidget)_widgetRepository.Get(pkey);

            var updater = new ServiceResponseTimeWidgetUpdater(pkey, restModel.Label, responseTimeWidget.Label);

            // Each field is compared with its stored value: for example, a stored DeviceId of 4
            // and a requested 4 leave updater.DeviceId unset, while a requested 7 sets it.
            if (responseTimeWidget.DeviceId != restModel.DeviceId)
            {
                updater.DeviceId = Vision.Web.PropertyUpdater.PropertyUpdater<int>.Update(restModel.DeviceId);
            }

            if (responseTimeWidget.ServiceId != restModel.ServiceId)
            {
                updater.ServiceId = Vision.Web.PropertyUpdater.PropertyUpdater<int>.Update(restModel.ServiceId);
            }
            if (responseTimeWidget.DisplayRange != restModel.DisplayRange)
            {
                updater.DisplayRange = Vision.Web.PropertyUpdater.PropertyUpdater<int>.Update(restModel.DisplayRange);
            }

            return updater;
        }
    }
}
