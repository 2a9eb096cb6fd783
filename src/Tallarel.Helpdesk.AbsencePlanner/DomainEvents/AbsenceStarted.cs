/*
 * Event raised when an absence starts, holding only a snapshot that Create takes from the given
 * entity.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.AbsencePlanner.DomainEvents
{
    public class AbsenceStarted : IDomainEvent
    {
        protected AbsenceStarted() {}

        public AbsenceSnapshot Absence { get; private set; }

        public static AbsenceStarted Create(Absence absence) =>
            new AbsenceStarted
            {
                Absence = absence
            };
    }
}
