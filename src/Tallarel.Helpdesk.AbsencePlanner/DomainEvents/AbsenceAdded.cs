/*
 * Event raised when an absence is created, carrying a snapshot of its ids and dates plus the
 * origin of the change.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.AbsencePlanner.DomainEvents
{
    /// <summary>
    /// Event of creating a new <see cref="Absence"/>.
    /// </summary>
    public class AbsenceAdded : IDomainEvent
    {
        public AbsenceSnapshot Absence { get; protected set; }
        public OriginSnapshot Origin { get; protected set; }

        /// <summary>
        /// The Absence converts implicitly to a snapshot at this point, so later edits to the
        /// entity do not alter the event.
        /// </summary>
        public static AbsenceAdded Create(Absence absence, OriginSnapshot origin) =>
            new AbsenceAdded
            {
                Absence = absence,
                Origin = origin
            };
    }
}
