/*
 * Produces a dashboard's share details: its share link, plus the token obtained by decrypting the
 * stored share token through the token service.
 */
using Tallarel.SecurityDashboard.Cryptography;
using Tallarel.SecurityDashboard.RestModels.Dashboard;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestModelLib = Tallarel.SecurityDashboard.RestModels.Dashboard;
using DomainModelLib = Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Dashboards
{
    public class ShareResponsePresenter: IPresenter<DomainModelLib.Dashboard, DashboardSharedResponseModel>
    {
        private readonly ITokenService _tokenService;

        public ShareResponsePresenter(ITokenService tokenService)
        {
            _tokenService = tokenService;
        }

        public DashboardSharedResponseModel Present(DomainModelLib.Dashboard presentable)
        {
            // Both fields are null when sharing is disabled, and Decrypt is called only for
            // enabled shares; ShareTokenRID goes to Decrypt as its first argument, before the
            // encrypted token.
            return new RestModelLib.DashboardSharedResponseModel()
            {
                Link = presentable.ShareEnabled ? presentable.ShareLink : null,
                Token = presentable.ShareEnabled ? _tokenService.Decrypt(presentable.ShareTokenRID, presentable.ShareToken) : null
            };
        }
    }
}
