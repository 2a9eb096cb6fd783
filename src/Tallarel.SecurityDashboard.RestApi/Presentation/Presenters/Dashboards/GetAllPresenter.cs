/*
 * Builds the lightweight DashboardSimpleModel used for dashboard listings: only Id, Name,
 * ShareEnabled and Locked are copied, so grid layout and widgets are left out and no widget
 * presenter is needed.
 */
using Tallarel.SecurityDashboard.RestModels.Dashboard;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestModelLib = Tallarel.SecurityDashboard.RestModels.Dashboard;
using DomainModelLib = Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Dashboards
{
    public class GetAllPresenter : IPresenter<DomainModelLib.Dashboard, DashboardSimpleModel>
    {
        public DashboardSimpleModel Present(DomainModelLib.Dashboard presentable)
        {
            return new RestModelLib.DashboardSimpleModel
            {
                Id = presentable.Id,
                Name = presentable.Name,
                ShareEnabled = presentable.ShareEnabled,
                Locked = presentable.Locked
            };
        }
    }
}
