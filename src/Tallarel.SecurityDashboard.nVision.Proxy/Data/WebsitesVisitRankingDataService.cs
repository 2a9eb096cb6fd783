/*
 * Returns the website-visit ranking for one group and website category. GetData runs the license
 * test and checks that the group exists for its group type. It then asks the remote ranking module
 * for the ranking, always sorted by "totalTime" in "desc" order. The group check runs before the
 * remote call, so an unknown group is reported with its type and id.
 */
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class WebsitesVisitRankingDataService : BaseWidgetDataService,
        IWidgetDataService<WebsitesVisitsRankingWidget>
    {
        private readonly INVisionGroupsService _nVisionGroupsService;

        private readonly IWebsitesRankingRemoteModule _websitesRankingRemoteModule;

        public WebsitesVisitRankingDataService(IWebsitesRankingRemoteModule websitesRankingRemoteModule,
            INVisionGroupsService nVisionGroupsService, IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {
            _websitesRankingRemoteModule = websitesRankingRemoteModule;
            _nVisionGroupsService = nVisionGroupsService;
        }

        public object GetData(WebsitesVisitsRankingWidget widget, object ordering)
        {
            TestLicense(widget);

            Require.IsTrue<GroupNotFoundException>(
                _nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null,
                () => new GroupNotFoundException(widget.GroupType, widget.GroupId));

            return _websitesRankingRemoteModule.GetWebSitesRanking(widget.GroupType, widget.GroupId,
                widget.WebsiteCategory,
                "totalTime", "desc");
        }
    }
}
