/*
 * Network widget that stores a device id, a device counter id and an integer display range. Its
 * module is fixed to Network and its size is 1 by 1.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Network
{
    /// <summary>
    /// Represents network counter widget.
    /// </summary>
    public class CounterWidget : Widget
    {
        #region Public Properties
        public int DeviceCounterId { get; set; }
        public int DeviceId { get; set; }
        public int DisplayRange { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.Network;
        public override int Height => 1;
        public override int Width => 1;
        #endregion
    }
}
