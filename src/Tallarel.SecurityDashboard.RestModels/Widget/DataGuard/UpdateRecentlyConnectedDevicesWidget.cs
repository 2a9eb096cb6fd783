using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// Widget update model
    /// </summary>
    public class UpdateRecentlyConnectedDevicesWidget : UpdateWidget
    {
        /// <summary>
        /// Group Id
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Group type: "Group" or "Device"
        /// </summary>
        public string GroupType { get; set; }

        /// <summary>
        /// Map selected in widget
        /// </summary>
        public int? MapId { get; set; }

        /// <summary>
        /// Devices trust level
        /// </summary>
        public DeviceTrustLevel DeviceTrustLevel { get; set; }

        /// <summary>
        /// Types of devices in widget
        /// </summary>
        public DgDeviceType[] DeviceTypes { get; set; }

        /// <summary>
        /// Type of filter
        /// </summary>
        public FilterType FilterType { get; set; }

        /// <inheritdoc />
        public override string Type => "RecentlyConnectedDevicesWidget";
    }
}
