/*
 * Base for scheduled SLA jobs. It holds the job's data dictionary and reads the scheduled fire
 * time from it, falling back to the current UTC time. It also decides whether a ticket's metric is
 * still operational by applying two compiled filters to that ticket's events for the metric.
 * Subclasses use ScheduledFireTimeUtc as the event date and call IsMetricOperational before
 * building events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Scheduler;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    public abstract class AdoJob : IJobDataContainer
    {
        private readonly Func<IGrouping<Metric, DomainModel.TicketMetricEvents.TicketMetricEvent>, bool> _metricNotCanceledFilter;
        private readonly Func<DomainModel.TicketMetricEvents.TicketMetricEvent, bool> _metricNotFinishedFilter;
        private const string _fireTimeKey = "ScheduledFireTimeUtc";

        public IDictionary<string, object> Data { get; set; }

        public DateTime ScheduledFireTimeUtc
        {
            // A missing key falls back to SystemTime.UtcNow, so each read can return a different
            // instant. A stored value that is not a DateTime throws on the cast.
            get {return Data.ContainsKey(_fireTimeKey) ? (DateTime) Data[_fireTimeKey] : SystemTime.UtcNow; }
            set { Data[_fireTimeKey] = value;}
        }

        protected AdoJob()
        {
            // Compiled once per job instance, so the per-ticket checks call delegates instead of
            // recompiling the expressions.
            _metricNotCanceledFilter = new MetricCanceledFilter(true).Filter.Compile();
            _metricNotFinishedFilter = new TicketMetricEventMetricNotFinishedFilter().Filter.Compile();
        }

        protected bool IsMetricOperational(Ticket ticket, Metric metric)
        {
            var metricTimeEvents =
                ticket.MetricEvents.Where(tme => tme.Metric.Id == metric.Id)
                .GroupBy(tme => tme.Metric)
                .SingleOrDefault();
            // A ticket with no events for this metric counts as not operational.
            if (metricTimeEvents == null) return false;
            var lastMetricEvent = metricTimeEvents.FirstOrDefault();
            // The metric is operational only if its event group passes the not-canceled filter and
            // the group's first event passes the not-finished filter.
            return lastMetricEvent == null ? _metricNotCanceledFilter(metricTimeEvents) : _metricNotCanceledFilter(metricTimeEvents) && _metricNotFinishedFilter(lastMetricEvent);
        }
    }
}
