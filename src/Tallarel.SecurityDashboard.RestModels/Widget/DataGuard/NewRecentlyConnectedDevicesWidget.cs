using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// New widget model
    /// </summary>
    public class NewRecentlyConnectedDevicesWidget : NewWidget
    {
        /// <summary>
        /// Trust level for devices
        /// </summary>
        public DeviceTrustLevel DeviceTrustLevel { get; set; }

        /// <summary>
        /// Device types
        /// </summary>
        public DgDeviceType[] DeviceTypes { get; set; }

        /// <summary>
        /// Type of filter
        /// </summary>
        public FilterType FilterType { get; set; }

        /// <summary>
        /// Group Id
        /// </summary>
        public string GroupId { get; set; }

        /// <inheritdoc />
        public override string Type => "RecentlyConnectedDevicesWidget";

        /// <summary>
        /// Group type: "Group" or "Device"
        /// </summary>
		public string GroupType { get; set; }

		/// <summary>
		/// Map selected in widget
		/// </summary>
		public int? MapId { get; set; }
	}
}
