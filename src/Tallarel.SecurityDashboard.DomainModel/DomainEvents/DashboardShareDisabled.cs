/*
 * Domain event that names a dashboard by Guid together with the Origin behind the change. The
 * constructor sets both, and the public setters leave them changeable afterwards.
 */
using System;
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.SecurityDashboard.DomainModel.DomainEvents
{
    public class DashboardShareDisabled : IDomainEvent
    {
        public DashboardShareDisabled(Guid dashboardId, Origin origin)
        {
            DashboardId = dashboardId;
            Origin = origin;
        }

        public Guid DashboardId { get; set; }

        public Origin Origin { get; set; }
    }
}
