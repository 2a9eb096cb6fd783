/*
 * Domain event raised by FreeWorkDaysRepository.Add right after the new FreeWorkDay is put into
 * the context, carrying that entity.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class FreeWorkDayAdded : IDomainEvent
    {
        public FreeWorkDayAdded(FreeWorkDay freeWorkDay)
        {
            FreeWorkDay = freeWorkDay;
        }

        public FreeWorkDay FreeWorkDay { get; private set; }
    }
}
