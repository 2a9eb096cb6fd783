/*
 * Base for ticket assignment conditions, holding an Id and its owning TicketAssignment; nothing
 * here generates the Id.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition
{
    public abstract class TicketAssignmentCondition : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public virtual TicketAssignment TicketAssignment { get; set; }
       
    }

}
