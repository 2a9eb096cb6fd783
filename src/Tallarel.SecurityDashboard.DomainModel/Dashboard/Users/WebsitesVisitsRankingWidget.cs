/*
 * Users ranking widget that adds a website category string and a 2 by 2 size.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public class WebsitesVisitsRankingWidget : BaseUsersRankingWidget
    {
        #region Public Properties
        public string WebsiteCategory { get; set; }
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
