/*
 * Describes a pending change to a productivity ranking widget: the id and labels go to the base
 * constructor, and NeedsUpdate is true when the group or sort-order updater reports a change.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class ProductivityRankingWidgetUpdater : BaseWidgetUpdater
    {
        public ProductivityRankingWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<int?> GroupId { get; set; }
        public PropertyUpdater<ProductivitySortingOrder> ProductivitySorting { get; set; }

        /// <summary>
        /// Both updaters must be assigned before this is read, because a null one throws on access.
        /// </summary>
        protected override bool NeedsUpdate =>
            GroupId.NeedsUpdate ||
            ProductivitySorting.NeedsUpdate;

        public override Type Type => typeof(ProductivityRankingWidget);
    }
}
