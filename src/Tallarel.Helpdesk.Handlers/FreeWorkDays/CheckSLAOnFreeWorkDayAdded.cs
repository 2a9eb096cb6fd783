/*
 * Handles FreeWorkDayAdded by calling Process on the free work days processor with no arguments,
 * so nothing from the event reaches it. FreeWorkDayAddedHandler handles the same event separately
 * by updating the scheduler trigger.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class CheckSLAOnFreeWorkDayAdded : IHandle<FreeWorkDayAdded>
    {
        private readonly IFreeWorkDaysProcessor _freeWorkDaysProcessor;

        public CheckSLAOnFreeWorkDayAdded(IFreeWorkDaysProcessor freeWorkDaysProcessor)
        {
            _freeWorkDaysProcessor = freeWorkDaysProcessor;
        }

        public void Handle(FreeWorkDayAdded domainEvent)
        {
            _freeWorkDaysProcessor.Process();
        }
    }
}
