/*
 * A BaseUsersRankingWidget that adds nothing but a 1 by 1 size.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public class PrintingRankingWidget : BaseUsersRankingWidget
    {
        #region Public Properties
        public override int Height => 1;
        public override int Width => 1;
        #endregion
    }
}
