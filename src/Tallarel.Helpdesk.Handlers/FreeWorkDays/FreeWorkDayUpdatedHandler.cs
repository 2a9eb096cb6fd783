/*
 * On FreeWorkDayUpdated, passes the event's FreeWorkDay to the scheduler's AddOrUpdateTrigger, the
 * same call FreeWorkDayAddedHandler makes. A changed day is therefore rescheduled through the same
 * path as a new one.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class FreeWorkDayUpdatedHandler : IHandle<FreeWorkDayUpdated>
    {
        private readonly IFreeWorkDayScheduler _freeWorkDayScheduler;

        public FreeWorkDayUpdatedHandler(IFreeWorkDayScheduler freeWorkDayScheduler)
        {
            _freeWorkDayScheduler = freeWorkDayScheduler;
        }

        public void Handle(FreeWorkDayUpdated domainEvent)
        {
            _freeWorkDayScheduler.AddOrUpdateTrigger(domainEvent.FreeWorkDay);
        }
    }
}
