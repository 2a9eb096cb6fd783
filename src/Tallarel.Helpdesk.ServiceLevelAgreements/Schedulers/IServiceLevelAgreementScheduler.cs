/*
 * Adds a trigger at a given date for a ticket and metric pair, and removes the trigger for that
 * pair.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public interface IServiceLevelAgreementScheduler
    {
        void AddTriggerToScheduler(DateTime date, Ticket ticket, Metric metric);

        void RemoveTriggerFromScheduler(Ticket ticket, Metric metric);
    }
}
