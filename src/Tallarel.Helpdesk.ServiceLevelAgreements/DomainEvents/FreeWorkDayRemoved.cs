/*
 * Domain event raised by FreeWorkDaysRepository.Delete after the FreeWorkDay is removed from the
 * context, carrying the removed entity instance.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class FreeWorkDayRemoved : IDomainEvent
    {
        public FreeWorkDayRemoved(FreeWorkDay freeWorkDay)
        {
            FreeWorkDay = freeWorkDay;
        }

        public FreeWorkDay FreeWorkDay { get; private set; }
    }
}
