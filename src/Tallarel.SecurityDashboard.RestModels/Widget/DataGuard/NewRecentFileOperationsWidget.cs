using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// New widget model
    /// </summary>
    public class NewRecentFileOperationsWidget : NewWidget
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
        /// Types of file operations
        /// </summary>
        public FileOperation[] FileOperation { get; set; }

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

        /// <inheritdoc />
		public override string Type => "RecentFileOperationsWidget";
    }
}
