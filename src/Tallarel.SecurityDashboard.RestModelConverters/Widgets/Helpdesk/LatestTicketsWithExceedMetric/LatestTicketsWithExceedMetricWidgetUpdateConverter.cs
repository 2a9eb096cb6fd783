/*
 * Builds an updater for a latest-tickets-with-exceed-metric widget from an update request. Convert
 * loads the stored widget by key and passes the requested and stored labels to the updater. It
 * fills the time-resolve type and date-time column mode only when the request differs from the
 * stored values, so unchanged settings are left unset.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric;
using Tallarel.Vision.Web.PropertyUpdater;
using LatestTicketsWithExceedMetricWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.LatestTicketsWithExceedMetricWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk.LatestTicketsWithExceedMetric
{
    public class LatestTicketsWithExceedMetricWidgetUpdateConverter: IRestUpdateModelConverter<UpdateLatestTicketsWithExceedMetricWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public LatestTicketsWithExceedMetricWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateLatestTicketsWithExceedMetricWidget restModel)
        {
            // The cast throws InvalidCastException if the widget stored under this key is of
            // another type.
            var old = (LatestTicketsWithExceedMetricWidget)_widgetRepository.Get(pkey);
            var updater = new LatestTicketsWithExceedMetricWidgetUpdater(pkey, restModel.Label, old.Label);

            // Equal values, such as the same resolve type as the stored one, leave the property
            // unset on the updater.
            if (old.TimeResolveType != restModel.TimeResolveType)
            {
                updater.TimeResolveType = PropertyUpdater<Shared.Helpdesk.TimeResolveTypeRequestParam>.Update(restModel.TimeResolveType);
            }

            if (old.DataTimeColumnMode != restModel.DataTimeColumnMode)
            {
                updater.DataTimeColumnMode = PropertyUpdater<Shared.Helpdesk.DataTimeColumnModeParam>.Update(restModel.DataTimeColumnMode);
            }

            return updater;
        }
    }
}
