/*
 * Shared base for DataGuard widgets: it extends WidgetWithMap, fixes the module to DataGuard and
 * adds an integer sort field.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary> Represents DataGuard widget </summary>
    public abstract class BaseDataGuardWidget : WidgetWithMap
    {
        #region Public Properties
        /// <summary>
        /// Plain integer with no range check here; it reads 0 until set.
        /// </summary>
        public int SortField { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.DataGuard;
        #endregion
    }
}
