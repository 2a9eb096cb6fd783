/*
 * Network widget with an optional map id. Its module is Network and its size is Width 2, Height 1.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Network
{
    /// <summary>
    /// Represents "Recently detected devices" widget.
    /// </summary>
    public class RecentlyDetectedDevicesWidget : Widget
    {
        #region Public Properties
        /// <summary>
        /// Null when no map is chosen, unlike 0.
        /// </summary>
        public int? MapId { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.Network;
        public override int Height => 1;
        public override int Width => 2;
        #endregion
    }
}
