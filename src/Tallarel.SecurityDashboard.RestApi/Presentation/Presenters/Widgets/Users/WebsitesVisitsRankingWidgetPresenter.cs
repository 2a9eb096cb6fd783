/*
 * Maps a domain websites visits ranking widget to its REST model. Unlike the SmartTime ranking
 * presenters, it passes the widget's own GroupType and GroupId to the groups service. It then
 * converts the found group with the injected group presenter and copies the identity, layout,
 * lock, website category and timestamp fields. The read-only flag comes from the access service
 * per call.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Users
{
    public class WebsitesVisitsRankingWidgetPresenter : IPresenter<WebsitesVisitsRankingWidget, RestModels.Widget.Users.WebsitesVisitsRankingWidget>
    {
        private readonly IPresenter<GroupWithParent, RestModels.Widget.NVisionGroupWithParent> _nVisionGroupPresenter;
        private readonly INVisionGroupsService _nVisionGroupsService;        
        private readonly IWidgetAccessService _widgetAccessService;        

        public WebsitesVisitsRankingWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IPresenter<GroupWithParent, RestModels.Widget.NVisionGroupWithParent> nVisionGroupPresenter,
            INVisionGroupsService nVisionGroupsService)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionGroupPresenter = nVisionGroupPresenter;
            _nVisionGroupsService = nVisionGroupsService;
        }

        /// <summary>
        /// The presentable and its Dashboard must be non-null, since both are dereferenced.
        /// </summary>
        public RestModels.Widget.Users.WebsitesVisitsRankingWidget Present(WebsitesVisitsRankingWidget presentable)
        {
            
            // The group lookup runs inside the initializer, after IsWidgetReadonly, because
            // initializer assignments run in source order. GroupType and GroupId go to GetGroup as
            // they are, with no conversion.
            var result = new RestModels.Widget.Users.WebsitesVisitsRankingWidget()
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Group = _nVisionGroupPresenter.Present(_nVisionGroupsService.GetGroup(presentable.GroupType, presentable.GroupId)),
                WebsiteCategory = presentable.WebsiteCategory,
                LastUpdateDateTime = presentable.LastUpdateDateTime,
                
            };

            return result;
        }
    }


}
