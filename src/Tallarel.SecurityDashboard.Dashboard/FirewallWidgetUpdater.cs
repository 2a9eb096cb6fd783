/*
 * A data-guard widget updater bound to FirewallWidget that adds no properties of its own beyond
 * BaseDataGuardWidgetUpdater.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class FirewallWidgetUpdater : BaseDataGuardWidgetUpdater
    {
        public FirewallWidgetUpdater(Guid id, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
        }

        public override Type Type
        {
            get { return typeof(FirewallWidget); }
        }
    }
}
