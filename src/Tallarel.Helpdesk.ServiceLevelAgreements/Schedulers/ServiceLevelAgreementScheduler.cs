/*
 * Schedules and cancels a one-shot MetricOverRunJob for a ticket and metric pair, passing both ids
 * as job data; cancelling rebuilds the same key from the pair.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Scheduler;
using Tallarel.Helpdesk.ServiceLevelAgreements.Jobs;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public class ServiceLevelAgreementScheduler : IServiceLevelAgreementScheduler
    {
        private readonly IDBSchedulerService _schedulerService;

        public ServiceLevelAgreementScheduler(IDBSchedulerService schedulerService)
        {
            _schedulerService = schedulerService;
        }

        public void AddTriggerToScheduler(DateTime date, Ticket ticket, Metric metric)
        {
            var data = new Dictionary<string, object>
            {
                ["TicketId"] = ticket.Id.ToString(),
                ["MetricId"] = metric.Id.ToString()
            };
            _schedulerService.ScheduleSimpleJob<MetricOverRunJob>(MakeJobKey(ticket, metric), date, data);
        }

        public void RemoveTriggerFromScheduler(Ticket ticket, Metric metric)
        {
            _schedulerService.UnscheduleJob(MakeJobKey(ticket, metric).Identifier);
        }

        private MetricOverRunJobKey MakeJobKey(Ticket ticket, Metric metric)
        {
            // The key joins "trigger_" with both ids in 32-digit "N" form, metric first, so each
            // pair maps to one 72-character identifier that scheduling and unscheduling share.
            return new MetricOverRunJobKey("trigger_" + metric.Id.ToString("N") + ticket.Id.ToString("N"));
        }
    }
}
