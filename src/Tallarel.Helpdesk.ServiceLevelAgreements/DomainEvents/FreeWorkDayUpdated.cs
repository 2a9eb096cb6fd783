/*
 * Domain event raised by FreeWorkDaysRepository.Update only when the date changes, carrying the
 * entity after its new start, end and offset are applied.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class FreeWorkDayUpdated : IDomainEvent
    {
        public FreeWorkDayUpdated(FreeWorkDay freeWorkDay)
        {
            FreeWorkDay = freeWorkDay;
        }

        public FreeWorkDay FreeWorkDay { get; private set; }
    }
}
