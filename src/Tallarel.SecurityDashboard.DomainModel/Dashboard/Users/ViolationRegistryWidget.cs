/*
 * Users ranking widget with a fixed 2 by 2 size whose module value names two modules.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public class ViolationRegistryWidget : BaseUsersRankingWidget
    {
        #region Public Properties
        public override int Height => 2;
        public override int Width => 2;
        /// <summary>
        /// Bitwise OR yields one NVisionModules value holding both Users and DataGuard.
        /// </summary>
        public override NVisionModules NVisionModule => NVisionModules.Users |
                                                        NVisionModules.DataGuard;
        #endregion
    }
}
