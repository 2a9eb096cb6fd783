/*
 * Describes a change to a software configuration changes widget: the map id, audit status and
 * software event settings. NeedsUpdate is true when any of the three updaters reports a change.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class SoftwareConfigurationChangesWidgetUpdater : BaseWidgetUpdater
    {
        public SoftwareConfigurationChangesWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<int?> MapId { get; set; }
        public PropertyUpdater<SoftwareAuditStatus> SoftwareAuditStatus { get; set; }
        public PropertyUpdater<SoftwareEvent> SoftwareEvent { get; set; }

        /// <summary>
        /// All three updaters must be set before this is read, and evaluation stops at the first
        /// true.
        /// </summary>
        protected override bool NeedsUpdate =>
            MapId.NeedsUpdate ||
            SoftwareEvent.NeedsUpdate ||
            SoftwareAuditStatus.NeedsUpdate;

        public override Type Type => typeof(SoftwareConfigurationChangesWidget);
    }
}
