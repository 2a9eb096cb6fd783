/*
 * Describes a change to a recently detected devices widget whose only setting is the map id, so
 * NeedsUpdate mirrors that single updater.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class RecentlyDetectedDevicesWidgetUpdater : BaseWidgetUpdater
    {
        public RecentlyDetectedDevicesWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<int?> MapId { get; set; }

        /// <summary>
        /// MapId must be assigned before this is read, or the access throws.
        /// </summary>
        protected override bool NeedsUpdate => MapId.NeedsUpdate;

        public override Type Type => typeof(RecentlyDetectedDevicesWidget);
    }
}
