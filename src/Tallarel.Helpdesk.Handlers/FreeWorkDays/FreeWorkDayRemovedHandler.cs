/*
 * On FreeWorkDayRemoved, passes the event's FreeWorkDay to the scheduler's RemoveTrigger. This is
 * the counterpart of the AddOrUpdateTrigger call that the added and updated handlers make for the
 * same kind of day.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class FreeWorkDayRemovedHandler : IHandle<FreeWorkDayRemoved>
    {
        private readonly IFreeWorkDayScheduler _freeWorkDayScheduler;

        public FreeWorkDayRemovedHandler(IFreeWorkDayScheduler freeWorkDayScheduler)
        {
            _freeWorkDayScheduler = freeWorkDayScheduler;
        }

        public void Handle(FreeWorkDayRemoved domainEvent)
        {
            _freeWorkDayScheduler.RemoveTrigger(domainEvent.FreeWorkDay);
        }
    }
}
