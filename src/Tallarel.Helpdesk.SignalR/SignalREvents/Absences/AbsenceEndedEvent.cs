/*
 * Signals that a user's absence ended, carrying only the user id and setting no Origin or
 * subscription group name.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Absences
{
    public class AbsenceEndedEvent : ASignalREvent
    {
        public readonly int UserId;

        public AbsenceEndedEvent(int userId)
        {
            UserId = userId;
        }

        public override EventType EventType => EventType.AbsenceEnded;
    }
}
