/*
 * Shared base for data-guard widget updaters, adding map id and sort field changes to the label
 * handling of BaseWidgetUpdater.
 */
using System;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public abstract class BaseDataGuardWidgetUpdater : BaseWidgetUpdater
    {
        public BaseDataGuardWidgetUpdater(Guid id, string newLabel, string oldLabel) :
            base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<int> MapId { get; set; }
        public PropertyUpdater<int> SortField { get; set; }

        /// <summary>
        /// Both updaters must be assigned before this is read.
        /// </summary>
        protected override bool NeedsUpdate =>
            MapId.NeedsUpdate ||
            SortField.NeedsUpdate;
    }
}
