/*
 * Network widget that stores a device id, a service id and an integer display range. Its module is
 * fixed to Network and its size is 1 by 1.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Network
{
    /// <summary>
    /// Represents service response time widget.
    /// </summary>
    public class ServiceResponseTimeWidget : Widget
    {
        #region Public Properties
        public int DeviceId { get; set; }
        public int DisplayRange { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.Network;
        public int ServiceId { get; set; }
        public override int Height => 1;
        public override int Width => 1;
        #endregion
    }
}
