using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Stores ticket metric events; every ticket that gets new events is announced once per call,
    /// so its main overrun event is chosen again.
    /// </summary>
    internal class TicketMetricEventRepository : ITicketMetricEventRepository
    {
        private readonly IServiceLevelAgreementContext _context;
        private readonly IEventBus _eventBus;

        public TicketMetricEventRepository(IServiceLevelAgreementContext context, IEventBus eventBus)
        {
            _context = context;
            _eventBus = eventBus;
        }

        public void Add(TicketMetricEvent newEntity)
        {
            AddRange(new[] { newEntity });
        }

        public void AddRange(TicketMetricEvent[] events)
        {
            _context.TicketMetricEvents.AddRange(events);
            foreach (var ticket in events.Select(e => e.Ticket).Distinct())
            {
                _eventBus.Trigger(new NewTicketMetricEventsEvent(ticket));
            }
        }

        public IQueryable<TicketMetricEvent> GetAll()
        {
            return _context.TicketMetricEvents;
        }
    }
}
