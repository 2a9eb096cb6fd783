/*
 * Builds a partial update for an existing counter widget from a REST update model. It checks the
 * display range, loads the stored widget by key, and sets the updater's device, device counter and
 * display range only where the requested value differs from the stored one, so properties left
 * unset on the returned updater stay untouched.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.RestModels.Widget.Network;
using System;
using System.Linq;
using CounterWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Network.CounterWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Network
{
    class CounterWidgetUpdateConverter : IRestUpdateModelConverter<UpdateCounterWidget, BaseWidgetUpdater, Guid>
    {
        /// <summary>
        /// Source of the stored widget that the request is compared against.
        /// </summary>
        private readonly IWidgetRepository _widgetRepository;

        public CounterWidgetUpdateConverter(
            IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateCounterWidget restModel)
        {
            // This check runs before any repository read: a display range other than 900, 3600 or
            // 86400, such as 600, throws here and the widget is never loaded.
            Require.IsTrue(new[] { 900, 3600, 86400 }.Contains(restModel.DisplayRange), () =>
                 new ArgumentException<UpdateCounterWidget>($"Value {restModel.DisplayRange} is invalid for DisplayRange!",
                   ExceptionType.Undefined));

            // The cast throws if the key names a widget of another type.
            var counterWidget = (CounterWidget)_widgetRepository.Get(pkey);

            // Both the requested label and the stored label are handed to the updater.
            var updater = new CounterWidgetUpdater(pkey, restModel.Label, counterWidget.Label);

            if (counterWidget.DeviceId != restModel.DeviceId)
            {
                updater.DeviceId = Vision.Web.PropertyUpdater.PropertyUpdater<int>.Update(restModel.DeviceId);
            }

            if (counterWidget.DeviceCounterId != restModel.DeviceCounterId)
            {
                updater.DeviceCounterId = Vision.Web.PropertyUpdater.PropertyUpdater<int>.Update(restModel.DeviceCounterId);
            }
            if (counterWidget.DisplayRange != restModel.DisplayRange)
            {
                updater.DisplayRange = Vision.Web.PropertyUpdater.PropertyUpdater<int>.Update(restModel.DisplayRange);
            }

            return updater;
        }
    }
}
