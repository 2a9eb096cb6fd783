using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// Widget model
    /// </summary>
    public class RecentFileOperationsWidget : WidgetModel
    {
        /// <summary>
        /// Widget group
        /// </summary>
        public NVisionGroupWithParent Group { get; set; }

        /// <summary>
        /// Map selected in widget
        /// </summary>
        public NVisionMap Map { get; set; }

        /// <summary>
        /// Types of file operation
        /// </summary>
        public FileOperation[] FileOperation { get; set; }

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

        /// <summary>
        /// Model type
        /// </summary>
        public override string Type => "RecentFileOperationsWidget";
    }
}
