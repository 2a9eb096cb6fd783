/*
 * Obsolete domain event with no data; any reference to it draws a build warning.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Courier.DomainEvents
{
    [Obsolete]
    public class NVisionConnected : IDomainEvent
    {
        public NVisionConnected()
        {
        }
    }
}
