/*
 * Handles FreeWorkDayUpdated by calling Process on the free work days processor with no arguments,
 * so the updated day is not passed on. FreeWorkDayUpdatedHandler handles the same event by
 * updating the scheduler trigger.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class CheckSlaOnFreeWorkDayUpdated : IHandle<FreeWorkDayUpdated>
    {
        private readonly IFreeWorkDaysProcessor _freeWorkDaysProcessor;

        public CheckSlaOnFreeWorkDayUpdated(IFreeWorkDaysProcessor freeWorkDaysProcessor)
        {
            _freeWorkDaysProcessor = freeWorkDaysProcessor;
        }

        public void Handle(FreeWorkDayUpdated domainEvent)
        {
            _freeWorkDaysProcessor.Process();
        }
    }
}
