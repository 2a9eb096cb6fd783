/*
 * Signals that a user's absence started, carrying only the user id and setting no Origin or
 * subscription group name.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Absences
{
    public class AbsenceStartedEvent : ASignalREvent
    {
        public readonly int UserId;

        public AbsenceStartedEvent(int userId)
        {
            UserId = userId;
        }

        public override EventType EventType => EventType.AbsenceStarted;
    }
}
