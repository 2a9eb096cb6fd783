/*
 * Maps a domain productivity ranking widget to its REST model. Present looks up the widget's group
 * through the groups service, using the fixed group type "GROUP" and the GroupId converted to a
 * string. It converts the result with the injected group presenter and copies the identity,
 * layout, lock, sorting and timestamp fields. The read-only flag is decided per call by the access
 * service.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.SmartTime
{
    public class ProductivityRankingWidgetPresenter : IPresenter<ProductivityRankingWidget, RestModels.Widget.SmartTime.ProductivityRankingWidget>
    {

        private readonly IPresenter<GroupWithParent, RestModels.Widget.NVisionGroupWithParent> _nVisionGroupPresenter;
        private readonly INVisionGroupsService _nVisionGroupsService;
        private readonly IWidgetAccessService _widgetAccessService;

        public ProductivityRankingWidgetPresenter(
            IWidgetAccessService widgetAccessService,
            IPresenter<GroupWithParent, RestModels.Widget.NVisionGroupWithParent>nVisionGroupPresenter,
            INVisionGroupsService nVisionGroupsService)
        {
            _widgetAccessService = widgetAccessService;
            _nVisionGroupsService = nVisionGroupsService;
            _nVisionGroupPresenter = nVisionGroupPresenter;

        }

        public RestModels.Widget.SmartTime.ProductivityRankingWidget Present(ProductivityRankingWidget presentable)
        {
            // The group type is always the literal "GROUP" here, and GroupId is passed as its
            // ToString text. Whatever the service returns goes to the group presenter unchanged.
            var group = _nVisionGroupsService.GetGroup("GROUP", presentable.GroupId.ToString());
            // ProductivitySorting is copied as it is. The presentable and its Dashboard must be
            // non-null because both are dereferenced.
            var result = new RestModels.Widget.SmartTime.ProductivityRankingWidget()
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                Group = _nVisionGroupPresenter.Present(group),
                ProductivitySorting = presentable.ProductivitySorting,
                LastUpdateDateTime = presentable.LastUpdateDateTime
                
                

        };

            return result;
        }
    }


}
