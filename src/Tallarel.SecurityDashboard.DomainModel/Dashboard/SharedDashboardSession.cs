/*
 * Records one session on a shared dashboard: a Guid id, its creation time and the dashboard it
 * belongs to.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard
{
    public class SharedDashboardSession : IEntity<Guid>
    {
        public DateTime CreationDateTime { get; set; }

        public Dashboard Dashboard { get; set; }

        public Guid Id { get; set; }
    }
}
