/*
 * Forwards each AbsenceStarted domain event to SignalR clients as an AbsenceStartedEvent built
 * from the absent user's id alone; no origin is included and nothing is stored.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Absences;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnAbsenceStarted : IHandle<AbsenceStarted>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnAbsenceStarted(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(AbsenceStarted domainEvent)
        {
            _context.TrigerEvent(new AbsenceStartedEvent(domainEvent.Absence.AbsentUserId));
        }
    }
}
