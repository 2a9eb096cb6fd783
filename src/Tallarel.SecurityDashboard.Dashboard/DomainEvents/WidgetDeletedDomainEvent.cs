/*
 * Widget event for a deleted widget, adding no data to the base's widget id and Origin.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.Dashboard.DomainEvents
{
    public class WidgetDeletedDomainEvent : BaseWidgetDomainEvent
    {
        public WidgetDeletedDomainEvent(Guid widgetId, Origin origin)
            : base(widgetId, origin)
        {}
    }
}
