/*
 * Widget event for an updated widget, adding no data to the base's widget id and Origin.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.Dashboard.DomainEvents
{
    public class WidgetUpdatedDomainEvent : BaseWidgetDomainEvent
    {
        public WidgetUpdatedDomainEvent(Guid widgetId, Origin origin)
            : base(widgetId, origin)
        {}
    }
}
