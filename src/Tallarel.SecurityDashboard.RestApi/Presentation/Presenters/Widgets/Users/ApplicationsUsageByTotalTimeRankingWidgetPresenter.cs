/*
 * Maps a domain applications-usage-by-total-time ranking widget onto its REST counterpart with the
 * same steps as the activity-time presenter. Plain fields are copied, Readonly comes from the
 * widget access service, and ApplicationCategory is passed through. The REST Group is produced by
 * looking the group up by GroupType and GroupId through the groups service and then running the
 * result through the group presenter. The constructor takes the group presenter before the groups
 * service, unlike the activity-time presenter.
 */
namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Users
{
    using SecurityDashboard.DomainModel.Dashboard.Users;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using Widgets;
    using Tallarel.SecurityDashboard.RestModels.Widget;
    using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
    using Tallarel.SecurityDashboard.nVision.Proxy.Data;

    public class ApplicationsUsageByTotalTimeRankingWidgetPresenter : IPresenter<ApplicationsUsageByTotalTimeRankingWidget, RestModels.Widget.Users.ApplicationsUsageByTotalTimeRankingWidget>
    {
        private readonly Tallarel.SecurityDashboard.Widgets.IWidgetAccessService _widgetAccessService;
        private readonly IPresenter<GroupWithParent, NVisionGroupWithParent> _nVisionGroupPresenter;
        private readonly INVisionGroupsService _nVisionGroupsService;

        public ApplicationsUsageByTotalTimeRankingWidgetPresenter(Tallarel.SecurityDashboard.Widgets.IWidgetAccessService widgetAccessService, IPresenter<GroupWithParent, NVisionGroupWithParent> nVisionGroupPresenter, INVisionGroupsService nVisionGroupsService)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionGroupPresenter = nVisionGroupPresenter;
            _nVisionGroupsService = nVisionGroupsService;
        }

        /// <summary>
        /// Returns a fresh REST object per call. A null presentable, or a widget whose Dashboard is
        /// null, fails with NullReferenceException at the DashboardId line.
        /// </summary>
        public RestModels.Widget.Users.ApplicationsUsageByTotalTimeRankingWidget Present(ApplicationsUsageByTotalTimeRankingWidget presentable)
        {
            return new RestModels.Widget.Users.ApplicationsUsageByTotalTimeRankingWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Group = _nVisionGroupPresenter.Present(_nVisionGroupsService.GetGroup(presentable.GroupType, presentable.GroupId)),
                ApplicationCategory = presentable.ApplicationCategory,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
