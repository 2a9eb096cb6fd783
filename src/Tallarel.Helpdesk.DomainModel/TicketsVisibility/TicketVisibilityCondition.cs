/*
 * Base class for visibility conditions: it holds an Id and an Operator, and each subclass
 * implements Clone to copy itself.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public abstract class TicketVisibilityCondition : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public Operator Operator { get; set; }


        public abstract TicketVisibilityCondition Clone();
    }
}
