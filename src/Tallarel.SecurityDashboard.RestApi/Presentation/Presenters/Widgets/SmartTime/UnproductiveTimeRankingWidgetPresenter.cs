/*
 * Maps a domain unproductive time ranking widget to its REST model. Present fetches the widget's
 * group from the groups service with the fixed group type "GROUP" and the GroupId as a string. It
 * converts the group with the injected group presenter and copies the identity, layout, lock and
 * timestamp fields across. The access service decides the read-only flag on each call.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.SmartTime
{
    public class UnproductiveTimeRankingWidgetPresenter : IPresenter<UnproductiveTimeRankingWidget, RestModels.Widget.SmartTime.UnproductiveTimeRankingWidget>
    {
        private readonly IPresenter<GroupWithParent, RestModels.Widget.NVisionGroupWithParent> _nVisionGroupPresenter;
        private readonly INVisionGroupsService _nVisionGroupsService;        
        private readonly IWidgetAccessService _widgetAccessService;        

        public UnproductiveTimeRankingWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IPresenter<GroupWithParent, RestModels.Widget.NVisionGroupWithParent> nVisionGroupPresenter,
            INVisionGroupsService nVisionGroupsService)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionGroupsService = nVisionGroupsService;
            _nVisionGroupPresenter = nVisionGroupPresenter;
        }

        public RestModels.Widget.SmartTime.UnproductiveTimeRankingWidget Present(UnproductiveTimeRankingWidget presentable)
        {
            // The group is fetched before the result is built. Because the group type is fixed,
            // only GroupId picks which group is shown.
            var group = _nVisionGroupsService.GetGroup("GROUP", presentable.GroupId.ToString());
            
            // The presentable and its Dashboard are dereferenced and must be non-null. Locked
            // appears in the REST model as LockedFreemium.
            var result = new RestModels.Widget.SmartTime.UnproductiveTimeRankingWidget()
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Group = _nVisionGroupPresenter.Present(group),
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };

            return result;
        }
    }
}
