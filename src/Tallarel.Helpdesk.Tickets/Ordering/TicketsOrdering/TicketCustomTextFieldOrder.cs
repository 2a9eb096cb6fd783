/*
 * Sorts tickets by the text value of one custom field, selected by the Guid given to the
 * constructor and captured in the key expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class TicketCustomTextFieldOrder : AOrder<Ticket, string>
    {
        private readonly Guid _customFieldId;

        public TicketCustomTextFieldOrder(Guid customFieldId, bool asc = true) : base(asc)
        {
            _customFieldId = customFieldId;
        }

        /// <summary>
        /// With several entries for the same field, only the first match supplies the text, and
        /// tickets without text sort together as null.
        /// </summary>
        public override Expression<Func<Ticket, string>> OrderFunc =>
            ticket => ticket.TicketCustomFields.FirstOrDefault(x => x.CustomFieldId == _customFieldId).TextValue;
    }
}
