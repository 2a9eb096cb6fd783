/*
 * Maps an upcoming SLA metric warnings helpdesk widget to its REST model. It copies the common
 * widget fields plus TimeResolveType and DataTimeColumnMode, and the access service computes the
 * read-only flag.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Helpdesk
{
    public class UpcomingSLAMetricWarningsWidgetPresenter : IPresenter<DomainModel.Dashboard.Helpdesk.UpcomingSLAMetricWarningsWidget,
        RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget.UpcomingSLAMetricWarningsWidget>
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public UpcomingSLAMetricWarningsWidgetPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        public RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget.UpcomingSLAMetricWarningsWidget Present(DomainModel.Dashboard.Helpdesk.UpcomingSLAMetricWarningsWidget presentable)
        {
            // No data is fetched here, so the output depends only on the domain widget and the
            // access service. A null Dashboard makes the DashboardId read throw.
            return new RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget.UpcomingSLAMetricWarningsWidget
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
