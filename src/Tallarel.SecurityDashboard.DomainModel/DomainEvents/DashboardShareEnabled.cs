/*
 * Domain event for enabling a dashboard share. It holds the dashboard Guid and the Origin passed
 * to the constructor, and both stay publicly settable.
 */
using System;
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.SecurityDashboard.DomainModel.DomainEvents
{
    public class DashboardShareEnabled : IDomainEvent
    {
        public DashboardShareEnabled(Guid dashboardId, Origin origin)
        {
            DashboardId = dashboardId;
            Origin = origin;
        }

        public Guid DashboardId { get; set; }

        public Origin Origin { get; set; }
    }
}
