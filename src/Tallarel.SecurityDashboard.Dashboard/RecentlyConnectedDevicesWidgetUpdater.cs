/*
 * Carries requested changes to a recently connected devices widget as six PropertyUpdater filter
 * settings, which NeedsUpdate combines. The id and labels are handed to the base constructor.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
    using System;
    using Tallarel.Vision.Web.PropertyUpdater;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;

    public class RecentlyConnectedDevicesWidgetUpdater : BaseWidgetUpdater
    {
        public RecentlyConnectedDevicesWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<DeviceTrustLevel> DeviceTrustLevel { get; set; }
        public PropertyUpdater<DgDeviceType[]> DeviceTypes { get; set; }
        public PropertyUpdater<FilterType> FilterType { get; set; }
        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }
        public PropertyUpdater<int?> MapId { get; set; }

        /// <summary>
        /// True if any of the six settings changed. Evaluation stops at the first true, and a null
        /// updater throws when it is reached.
        /// </summary>
        protected override bool NeedsUpdate =>
            GroupId.NeedsUpdate ||
            GroupType.NeedsUpdate ||
            MapId.NeedsUpdate ||
            DeviceTrustLevel.NeedsUpdate ||
            DeviceTypes.NeedsUpdate ||
            FilterType.NeedsUpdate;

        /// <summary>
        /// Names RecentlyConnectedDevicesWidget as the widget type these changes target.
        /// </summary>
        public override Type Type => typeof(RecentlyConnectedDevicesWidget);
    }
}
