/*
 * A widget updater that carries only the base id and labels, with the widget type supplied by the
 * caller instead of being fixed. NeedsUpdate is always false, so it reports no widget-specific
 * property changes.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class EmptyWidgetUpdater : BaseWidgetUpdater
    {
        private readonly Type _type;

        public EmptyWidgetUpdater(Guid id, Type type, string newLabel, string oldLabel) : base(id, newLabel, oldLabel)
        {
            _type = type;
        }

        protected override bool NeedsUpdate => false;

        public override Type Type
        {
            get { return _type; }
        }
    }
}
