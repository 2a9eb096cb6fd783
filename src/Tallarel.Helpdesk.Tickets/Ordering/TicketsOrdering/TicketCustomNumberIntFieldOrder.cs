/*
 * Sorts tickets by the integer value of one custom field, identified by the Guid passed to the
 * constructor and used in the key expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class TicketCustomNumberIntFieldOrder : AOrder<Ticket, int?>
    {
        private readonly Guid _customFieldId;

        public TicketCustomNumberIntFieldOrder(Guid customFieldId, bool asc = true) : base(asc)
        {
            _customFieldId = customFieldId;
        }
        
        /// <summary>
        /// The key is read from the first entry whose CustomFieldId matches; a null NumberIntValue
        /// sorts as null, separate from every number.
        /// </summary>
        public override Expression<Func<Ticket, int?>> OrderFunc =>
            ticket => ticket.TicketCustomFields.FirstOrDefault(x => x.CustomFieldId == _customFieldId).NumberIntValue;
    }
}
