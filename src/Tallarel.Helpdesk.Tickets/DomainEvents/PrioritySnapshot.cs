/*
 * A plain carrier for a priority's id and name, copied into priority events.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;

    public class PrioritySnapshot
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
