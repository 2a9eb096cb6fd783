/*
 * Widget event for an added widget that records the id of its dashboard alongside the widget id
 * and Origin kept by the base.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.Dashboard.DomainEvents
{
    public class WidgetAddedDomainEvent : BaseWidgetDomainEvent
    {
        public WidgetAddedDomainEvent(Guid widgetId, Guid dashboardId, Origin origin)
            : base(widgetId, origin)
        {
            DashboardId = dashboardId;
        }

        public Guid DashboardId { get; private set; }
    }
}
