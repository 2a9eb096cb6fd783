/*
 * Describes a change to the map shown by a MapWidget, and NeedsUpdate reflects only MapId. Here
 * MapId is a plain int, whereas the events viewer and hardware updaters use int?.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class MapWidgetUpdater : BaseWidgetUpdater
    {
        public MapWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<int> MapId { get; set; }
        protected override bool NeedsUpdate => MapId.NeedsUpdate;

        public override Type Type
        {
            get { return typeof(MapWidget); }
        }
    }
}
