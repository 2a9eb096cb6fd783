/*
 * On FreeWorkDayAdded, passes the event's FreeWorkDay to the scheduler's AddOrUpdateTrigger.
 * FreeWorkDayUpdatedHandler makes the same call, so added and updated days share one scheduling
 * path.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class FreeWorkDayAddedHandler : IHandle<FreeWorkDayAdded>
    {
        private readonly IFreeWorkDayScheduler _freeWorkDayScheduler;

        public FreeWorkDayAddedHandler(IFreeWorkDayScheduler freeWorkDayScheduler)
        {
            _freeWorkDayScheduler = freeWorkDayScheduler;
        }

        public void Handle(FreeWorkDayAdded domainEvent)
        {
            _freeWorkDayScheduler.AddOrUpdateTrigger(domainEvent.FreeWorkDay);
        }
    }
}
