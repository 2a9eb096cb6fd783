/*
 * Domain event for a changed share token. It identifies the dashboard only by Guid, with the
 * Origin of the change, and carries no token value.
 */
using System;
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.SecurityDashboard.DomainModel.DomainEvents
{
    public class DashboardShareTokenChanged : IDomainEvent
    {
        public DashboardShareTokenChanged(Guid dashboardId, Origin origin)
        {
            DashboardId = dashboardId;
            Origin = origin;
        }

        public Guid DashboardId { get; set; }

        public Origin Origin { get; set; }
    }
}
