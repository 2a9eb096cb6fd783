/*
 * Holds the REST models for service-level metrics tracked on a ticket. TicketMetric gives the
 * state of one metric: start and end, overrun date and time, finished flag and status. It can also
 * hold the TicketMetricEvent behind that state, which carries the time limit, running flag,
 * working-hours use and origin.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Metric = Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets
{
    public class TicketMetric
    {
        /// <summary>
        /// EndDate, MetricFinishedInterval and MetricOverRunDate are nullable even though they are
        /// marked [Required].
        /// </summary>
        [Required]
        public DateTime? EndDate { get; set; }

        [Required]
        public bool Finished { get; set; }

        /// <summary>
        /// Fully qualified to pick the REST Metric from ServiceLevelAgreements, the same type the
        /// Metric alias names. This keeps it apart from any Metric in the imported domain
        /// namespace.
        /// </summary>
        [Required]
        public Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric Metric { get; set; }

        [Required]
        public int? MetricFinishedInterval { get; set; }

        [Required]
        public DateTime? MetricOverRunDate { get; set; }

        [Required]
        public int MetricOverRunTime { get; set; }

        [Required]
        public DateTime StartDate { get; set; }

        [Required]
        public TicketMetricStatus Status { get; set; }

        /// <summary>
        /// This is the only member of TicketMetric without [Required], so it may be null.
        /// </summary>
        public TicketMetricEvent TicketMetricEvent { get; set; }
    }

    public class TicketMetricEvent
    {
        [Required]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The origin type is named by its full path, not through a using directive.
        /// </summary>
        [Required]
        public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin EventOrigin { get; set; }
        [Required]
        public Guid Id { get; set; }

        [Required]
        public bool IsRunning { get; set; }

        [Required]
        public DateTime? OverRunDate { get; set; }

        [Required]
        public int TimeLimit { get; set; }

        [Required]
        public bool UseWorkingHours { get; set; }

        [Required]
        public int MetricOverRunTime { get; set; }
    }
}
