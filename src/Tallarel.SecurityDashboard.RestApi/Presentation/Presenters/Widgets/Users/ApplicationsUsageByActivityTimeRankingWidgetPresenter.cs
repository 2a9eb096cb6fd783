/*
 * Converts a domain applications-usage-by-activity-time ranking widget into its REST model.
 * Identity, layout, lock state and timestamp are copied across unchanged. Readonly is decided by
 * the widget access service. Group is built in two steps: the groups service looks up the group
 * from the widget's GroupType and GroupId, and the injected group presenter turns that result into
 * the REST group shape. ApplicationCategory is passed through as is.
 */
namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Users
{
    using SecurityDashboard.DomainModel.Dashboard.Users;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using Widgets;
    using Tallarel.SecurityDashboard.RestModels.Widget;
    using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
    using Tallarel.SecurityDashboard.nVision.Proxy.Data;

    public class ApplicationsUsageByActivityTimeRankingWidgetPresenter : IPresenter<ApplicationsUsageByActivityTimeRankingWidget, RestModels.Widget.Users.ApplicationsUsageByActivityTimeRankingWidget>
    {
        private readonly Tallarel.SecurityDashboard.Widgets.IWidgetAccessService _widgetAccessService;
        private readonly INVisionGroupsService _nVisionGroupsService;
        private readonly IPresenter<GroupWithParent, NVisionGroupWithParent> _nVisionGroupPresenter;

        public ApplicationsUsageByActivityTimeRankingWidgetPresenter(Tallarel.SecurityDashboard.Widgets.IWidgetAccessService widgetAccessService, INVisionGroupsService nVisionGroupsService, IPresenter<GroupWithParent, NVisionGroupWithParent> nVisionGroupPresenter)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionGroupsService = nVisionGroupsService;
            _nVisionGroupPresenter = nVisionGroupPresenter;
        }

        /// <summary>
        /// Builds a new REST object on every call and keeps no state beyond the three injected
        /// collaborators. presentable and its Dashboard must both be non-null, because DashboardId
        /// is read through presentable.Dashboard.Id and a null would throw NullReferenceException.
        /// </summary>
        public RestModels.Widget.Users.ApplicationsUsageByActivityTimeRankingWidget Present(ApplicationsUsageByActivityTimeRankingWidget presentable)
        {
            return new RestModels.Widget.Users.ApplicationsUsageByActivityTimeRankingWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Group = _nVisionGroupPresenter.Present(_nVisionGroupsService.GetGroup(presentable.GroupType, presentable.GroupId)),
                LastUpdateDateTime = presentable.LastUpdateDateTime,
                ApplicationCategory = presentable.ApplicationCategory
            };
        }
    }
}
