/*
 * Describes changes to an EventsViewerWidget's importance filter and map. NeedsUpdate is true when
 * either property has a pending change, and Type ties the updater to EventsViewerWidget.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.Shared.Network;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class EventsViewerWidgetUpdater : BaseWidgetUpdater
    {
        public EventsViewerWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<EventImportance[]> Importance { get; set; }
        /// <summary>
        /// MapId is an int?, so the pending value can set a map or carry no map at all.
        /// </summary>
        public PropertyUpdater<int?> MapId { get; set; }

        protected override bool NeedsUpdate =>
            MapId.NeedsUpdate || Importance.NeedsUpdate;

        public override Type Type
        {
            get { return typeof(EventsViewerWidget); }
        }
    }
}
