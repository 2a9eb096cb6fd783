/*
 * Domain event with no data; only its type distinguishes it from other events.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Courier.DomainEvents
{
    public class NVisionDisconnected : IDomainEvent
    {
        public NVisionDisconnected()
        {
        }
    }
}
