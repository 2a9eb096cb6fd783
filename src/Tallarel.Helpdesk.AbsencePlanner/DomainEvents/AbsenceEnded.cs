using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.AbsencePlanner.DomainEvents
{
    /// <summary>
    /// Event to notify modules about the end of an Absence.
    /// </summary>
    public class AbsenceEnded : IDomainEvent
    {
        protected AbsenceEnded()
        { }

        public AbsenceSnapshot Absence { get; protected set; }

        /// <summary>
        /// Converts to a snapshot at creation; no origin is recorded for this event.
        /// </summary>
        public static AbsenceEnded Create(Absence absence) =>
            new AbsenceEnded
            {
                Absence = absence
            };
    }
}
