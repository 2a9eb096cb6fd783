/*
 * Forwards each AbsenceEnded domain event to SignalR clients as an AbsenceEndedEvent that carries
 * only the absent user's id, taken from the event's Absence.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Absences;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnAbsenceEnded : IHandle<AbsenceEnded>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnAbsenceEnded(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(AbsenceEnded domainEvent)
        {
            _context.TrigerEvent(new AbsenceEndedEvent(domainEvent.Absence.AbsentUserId));
        }
    }
}
