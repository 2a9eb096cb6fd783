/*
 * Handles FreeWorkDayRemoved by calling Process on the free work days processor with no arguments,
 * so the removed day is not passed on. FreeWorkDayRemovedHandler handles the same event by
 * removing its trigger.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class CheckSLAOnFreeWorkDayRemoved : IHandle<FreeWorkDayRemoved>
    {
        private readonly IFreeWorkDaysProcessor _freeWorkDaysProcessor;

        public CheckSLAOnFreeWorkDayRemoved(IFreeWorkDaysProcessor freeWorkDaysProcessor)
        {
            _freeWorkDaysProcessor = freeWorkDaysProcessor;
        }

        public void Handle(FreeWorkDayRemoved domainEvent)
        {
            _freeWorkDaysProcessor.Process();
        }
    }
}
