/*
 * Describes a change to a resources changes widget, where the map id is the single setting
 * NeedsUpdate reports on. The id and labels pass to the base constructor.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class ResourcesChangesWidgetUpdater : BaseWidgetUpdater
    {
        public ResourcesChangesWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<int?> MapId { get; set; }

        /// <summary>
        /// Throws if MapId was never assigned.
        /// </summary>
        protected override bool NeedsUpdate => MapId.NeedsUpdate;

        public override Type Type => typeof(ResourcesChangesWidget);
    }
}
