/*
 * Converts an update request for an upcoming-SLA-metric-warnings widget into an updater that
 * carries only changed settings. The stored widget is loaded by key and cast to its domain type,
 * and the updater is seeded with the new and stored labels. The time-resolve type and date-time
 * column mode are set only where the request differs from what is stored.
 */
namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk.LatestTicketsWithExceedMetric
{
    using System;
    using Tallarel.nVision.Web.RestApi.Converters;
    using Dashboard;
    using DomainModel.Dashboard.Helpdesk;
    using RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget;
    using Shared.Helpdesk;
    using Vision.Web.PropertyUpdater;
    using UpcomingSLAMetricWarningsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.UpcomingSLAMetricWarningsWidget;

    internal class UpcomingSLAMetricWarningsWidgetUpdateConverter: IRestUpdateModelConverter<UpdateUpcomingSLAMetricWarningsWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public UpcomingSLAMetricWarningsWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateUpcomingSLAMetricWarningsWidget restModel)
        {
            var old = (UpcomingSLAMetricWarningsWidget)_widgetRepository.Get(pkey);
            var updater = new UpcomingSLAMetricWarningsWidgetUpdater(pkey, restModel.Label, old.Label);

            // If only the resolve type changed, the updater has TimeResolveType set and
            // DataTimeColumnMode left unset.
            if (old.TimeResolveType != restModel.TimeResolveType)
            {
                updater.TimeResolveType = PropertyUpdater<TimeResolveTypeRequestParam>.Update(restModel.TimeResolveType);
            }

            if (old.DataTimeColumnMode != restModel.DataTimeColumnMode)
            {
                updater.DataTimeColumnMode = PropertyUpdater<DataTimeColumnModeParam>.Update(restModel.DataTimeColumnMode);
            }

            return updater;
        }
    }
}
