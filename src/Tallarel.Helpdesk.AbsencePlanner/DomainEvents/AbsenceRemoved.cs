/*
 * Event raised when an absence is removed, holding a snapshot of the absence and the origin of the
 * removal.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.AbsencePlanner.DomainEvents
{
    /// <summary>
    /// Event of removing an existing <see cref="Absence"/>.
    /// </summary>
    public class AbsenceRemoved : IDomainEvent
    {
        protected AbsenceRemoved()
        { }
        
        public AbsenceSnapshot Absence { get; protected set; }
        public OriginSnapshot Origin { get; protected set; }

        /// <summary>
        /// The snapshot is taken here, so the event keeps the ids and dates the absence had when
        /// Create was called.
        /// </summary>
        public static AbsenceRemoved Create(Absence absence, OriginSnapshot origin) =>
            new AbsenceRemoved
            {
                Absence = absence,
                Origin = origin
            };
    }
}
