/*
 * Turns a helpdesk latest-tickets-with-exceed-metric widget into its REST model. It copies the
 * common widget fields plus the time-resolve type and date-time column mode. The access service
 * decides, per widget, whether the result is read-only.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Helpdesk
{
    public class LatestTicketsWithExceedMetricWidgetPresenter : IPresenter<DomainModel.Dashboard.Helpdesk.LatestTicketsWithExceedMetricWidget,
        RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric.LatestTicketsWithExceedMetricWidget>
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public LatestTicketsWithExceedMetricWidgetPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        public RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric.LatestTicketsWithExceedMetricWidget Present(DomainModel.Dashboard.Helpdesk.LatestTicketsWithExceedMetricWidget presentable)
        {
            // Built in one initializer with no lookups, and a null Dashboard makes the DashboardId
            // read throw NullReferenceException. TimeResolveType and DataTimeColumnMode pass
            // through unchanged; these two fields are what set this mapping apart from the newest
            // and oldest ticket presenters.
            return new RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric.LatestTicketsWithExceedMetricWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime,
                TimeResolveType = presentable.TimeResolveType,
                DataTimeColumnMode = presentable.DataTimeColumnMode,
            };
        }
    }
}
