/*
 * Domain event signalling that a dashboard changed, carrying the dashboard id and the Origin of
 * the change. Private setters fix both values at construction.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.DomainEvents;

namespace Tallarel.SecurityDashboard.Dashboard.DomainEvents
{
    public class DashboardUpdatedDomainEvent : IDomainEvent
    {
        public DashboardUpdatedDomainEvent(Guid dashboardId, Origin origin)
        {
            DashboardId = dashboardId;
            Origin = origin;
        }

        public Guid DashboardId { get; private set; }

        public Origin Origin { get; private set; }
    }
}
