using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary> 
    /// Represents widget of upcoming SLA metric warnings
    /// </summary>
    public class UpcomingSLAMetricWarningsWidget : BaseSlaWidget
    {
        #region Public Properties
        /// <summary>
        /// Same 2 by 3 size as the exceed-metric widget that shares this base.
        /// </summary>
        public override int Height => 2;
        public override int Width => 3;
        #endregion
    }
}
