using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary> 
    /// Represents widget of latest tickets with Exceed status for selected SLA metric
    /// </summary>
    public class LatestTicketsWithExceedMetricWidget : BaseSlaWidget
    {
        #region Public Properties
        /// <summary>
        /// At three cells wide, this is one of the widest widgets here, alongside AntivirusWidget.
        /// </summary>
        public override int Height => 2;
        public override int Width => 3;
        #endregion
    }
}
