/*
 * Event describing an edit to an absence as a before-and-after pair of snapshots plus the origin
 * of the change.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.AbsencePlanner.DomainEvents
{
    /// <summary>
    /// Event to notify that <see cref="Absence"/> has beed updated.
    /// </summary>
    public class AbsenceUpdated : IDomainEvent
    {
        protected AbsenceUpdated()
        { }

        public AbsenceSnapshot NewAbsence { get; protected set; }

        public AbsenceSnapshot OldAbsence { get; protected set; }

        public OriginSnapshot Origin { get; protected set; }

        /// <summary>
        /// Takes snapshots rather than entities, so the old snapshot must be made before the
        /// absence is changed, or both sides show new values.
        /// </summary>
        public static AbsenceUpdated Create(AbsenceSnapshot oldAbsence, AbsenceSnapshot newAbsence, OriginSnapshot origin) =>
            new AbsenceUpdated
            {
                OldAbsence = oldAbsence,
                NewAbsence = newAbsence,
                Origin = origin
            };
    }
}
