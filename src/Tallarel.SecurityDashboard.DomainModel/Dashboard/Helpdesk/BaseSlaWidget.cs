using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary> 
    /// Represents widget that shows latest tickets with Exceed status for selected SLA metric or upcoming SLA metric warnings (depends on the type of <see cref="BaseSlaWidget"/> class inheritor)
    /// </summary>
    public abstract class BaseSlaWidget : Widget
    {
        #region Public Properties
        /// <summary>
        /// Every SLA widget is in the Helpdesk module; subclasses set only size.
        /// </summary>
        public override NVisionModules NVisionModule => NVisionModules.Helpdesk;
        /// <summary>
        /// These two settings are shared by both SLA widgets, and the subclass type decides which
        /// list is shown.
        /// </summary>
        public TimeResolveTypeRequestParam TimeResolveType { get; set; }
        public DataTimeColumnModeParam DataTimeColumnMode { get; set; }
        #endregion
    }
}
