/*
 * Holds the requested changes to a recent file operations widget as seven PropertyUpdater settings
 * and reports through NeedsUpdate whether any of them changed. The id and the new and old labels
 * go to the base constructor.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
    using System;
    using Tallarel.Vision.Web.PropertyUpdater;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;

    public class RecentFileOperationsWidgetUpdater : BaseWidgetUpdater
    {
        public RecentFileOperationsWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<DeviceTrustLevel> DeviceTrustLevel { get;set; }
        public PropertyUpdater<DgDeviceType[]> DeviceTypes { get; set; }
        public PropertyUpdater<FileOperation[]> FileOperation { get; set; }
        public PropertyUpdater<FilterType> FilterType { get; set; }
        public PropertyUpdater<string> GroupId { get; set; }
        public PropertyUpdater<string> GroupType { get; set; }
        public PropertyUpdater<int?> MapId { get; set; }

        /// <summary>
        /// This is a short-circuit OR, so reading stops at the first updater that reports a change.
        /// Every updater it reaches must be non-null, or the access throws.
        /// </summary>
        protected override bool NeedsUpdate =>
            GroupId.NeedsUpdate ||
            GroupType.NeedsUpdate ||
            MapId.NeedsUpdate ||
            FileOperation.NeedsUpdate ||
            FilterType.NeedsUpdate ||
            DeviceTypes.NeedsUpdate ||
            DeviceTrustLevel.NeedsUpdate;

        public override Type Type => typeof(RecentFileOperationsWidget);
    }
}
