using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime
{
    /// <summary>
    /// Represents "Unproductive time" widget in SmartTime module.
    /// </summary>
    public class UnproductiveTimeRankingWidget : BaseSmartTimeRankingWidget
    {
        #region Public Properties
        /// <summary>
        /// Takes only the SmartTime module and group id from the base and adds no filter settings
        /// of its own.
        /// </summary>
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
