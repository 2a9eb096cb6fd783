/*
 * Maps a DashboardAuthentication result to the REST shape returned by the authenticate endpoint,
 * choosing the subtype by whether a session exists.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.RestModels;
using Tallarel.SecurityDashboard.RestModels.Dashboard;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestModelLib = Tallarel.SecurityDashboard.RestModels.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Dashboards
{
    public class DashboardAuthenticationPresenter : IPresenter<DashboardAuthentication, DashboardIdModel>
    {
        public DashboardIdModel Present(DashboardAuthentication presentable)
        {
            // With a null or empty session id only the dashboard id is returned; otherwise a
            // DashboardAuthenticationModel, typed as DashboardIdModel, also carries SessionId for
            // the client.
            if (string.IsNullOrEmpty(presentable.IdSession))
            {
                return new DashboardIdModel
                {
                    DashboardId = presentable.IdDashboard
                };
            }
            return new RestModelLib.DashboardAuthenticationModel
            {
                SessionId = presentable.IdSession,
                DashboardId = presentable.IdDashboard
            };
        }
    }
}
