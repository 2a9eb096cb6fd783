/*
 * Abstract base for widget domain events that holds the affected widget's id and the event's
 * Origin. Both are set once in the constructor and cannot change afterwards.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.DomainEvents;

namespace Tallarel.SecurityDashboard.Dashboard.DomainEvents
{
    public abstract class BaseWidgetDomainEvent : IDomainEvent
    {
        protected BaseWidgetDomainEvent(Guid widgetId, Origin origin)
        {
            WidgetId = widgetId;
            Origin = origin;
        }

        public Origin Origin { get; private set; }

        public Guid WidgetId { get; private set; }
    }
}
