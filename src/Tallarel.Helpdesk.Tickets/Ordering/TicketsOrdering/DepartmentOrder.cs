/*
 * Sorts tickets by the name of the department of the ticket's related device, so the key follows
 * RelatedDevice then Department; ascending by default.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class DepartmentOrder : AOrder<Ticket, string>
    {
        public DepartmentOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Ticket, string>> OrderFunc
        {
            get { return ticket => ticket.RelatedDevice.Department.Name; }
        }
    }
}
