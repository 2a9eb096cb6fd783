/*
 * Adds, updates or removes the scheduled trigger tied to a free work day.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public interface IFreeWorkDayScheduler
    {
        void AddOrUpdateTrigger(FreeWorkDay freeWorkDay);

        void RemoveTrigger(FreeWorkDay freeWorkDay);
    }
}
