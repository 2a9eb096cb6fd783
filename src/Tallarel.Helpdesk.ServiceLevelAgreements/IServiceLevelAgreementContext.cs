/*
 * Entity Framework sets for agreements, their metrics and conditions, ticket metric events and
 * their origins.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface IServiceLevelAgreementContext
    {
        IDbSet<MetricCondition> MetricConditions { get; }

        IDbSet<Metric> ServiceLevelAgreementMetrics { get; }

        IDbSet<ServiceLevelAgreement> ServiceLevelAgreements { get; }

        /// <summary>
        /// These two are concrete DbSet rather than IDbSet, so callers get DbSet-only members such
        /// as AddRange.
        /// </summary>
        DbSet<TicketMetricEventOrigin> TicketMetricEventOrigins { get; }

        DbSet<TicketMetricEvent> TicketMetricEvents { get; }
    }
}
