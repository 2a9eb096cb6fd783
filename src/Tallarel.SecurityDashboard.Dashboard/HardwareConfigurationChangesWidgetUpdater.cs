/*
 * Describes changes to a HardwareConfigurationChangesWidget: its map and its collection of
 * HardwareConfigurationChanges entries. NeedsUpdate is true if either property has a pending
 * change.
 */
using System;
using System.Collections.Generic;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class HardwareConfigurationChangesWidgetUpdater : BaseWidgetUpdater
    {
        public HardwareConfigurationChangesWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel) { }

        /// <summary>
        /// The value is a sequence of HardwareConfigurationChanges items, not a list of
        /// identifiers.
        /// </summary>
        public PropertyUpdater<IEnumerable<HardwareConfigurationChanges>> HardwareResourcesChangeGroupIds { get; set; }
        
        public PropertyUpdater<int?> MapId { get; set; }

        protected override bool NeedsUpdate => MapId.NeedsUpdate || HardwareResourcesChangeGroupIds.NeedsUpdate;

        public override Type Type => typeof(HardwareConfigurationChangesWidget);
    }
}
