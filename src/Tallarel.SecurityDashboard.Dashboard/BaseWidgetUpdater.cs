/*
 * Base for widget updaters: it holds the widget id, an optional label change and the combined
 * change flag, which subclasses extend through NeedsUpdate and Type.
 */
using System;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public abstract class BaseWidgetUpdater : IEntityUpdater<Guid,Widget>
    {
        public BaseWidgetUpdater(Guid id, string newLabel, string oldLabel)
        {
            Id = id;

            // Label is assigned only when the new and old labels differ; an equal pair leaves it
            // unset.
            if (newLabel != oldLabel)
                Label = PropertyUpdater<string>.Update(newLabel);
        }

        public Guid Id { get; set; }
        public bool NeedsSomeUpdate => NeedsUpdate || Label.NeedsUpdate;

        protected abstract bool NeedsUpdate { get; }
        public abstract Type Type { get; }

        public PropertyUpdater<string> Label { get; set; }
    }
}
