/*
 * Base for SmartTime ranking widgets: it adds a non-nullable integer group id and fixes the module
 * to SmartTime, and subclasses supply the size.
 */
using Tallarel.Core.Domain.Entity.Dashboards;
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime
{
    public abstract class BaseSmartTimeRankingWidget : Widget
    {
        #region Public Properties
        public int GroupId { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.SmartTime;
        #endregion
    }
}
