/*
 * Holds one sort direction per sortable ticket column plus an optional custom-field sort.
 * TicketOrdering honours only the first non-None entry in its own priority order, not in this
 * declaration order.
 */
using System.ComponentModel;
using Tallarel.Core.Domain.Helper;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering
{
    [TypeConverter(typeof(GenericFromJsonConverter<TicketOrderingModel>))]
    public class TicketOrderingModel
    {
        public OrderDirection Assignee { get; set; }
        public OrderDirection Category { get; set; }
        public OrderDirection CreationDate { get; set; }
        public OrderDirection DisplayId { get; set; }
        public OrderDirection LastUpdateDate { get; set; }
        /// <summary>
        /// This is not a direction: it is handed to LastUpdateDateOrder only when LastUpdateDate is
        /// the chosen sort.
        /// </summary>
        public bool LastUpdateDateForEndUser { get; set; }
        public OrderDirection OverRunMetric { get; set; }
        public OrderDirection Priority { get; set; }
        public OrderDirection Requester { get; set; }
        public OrderDirection Status { get; set; }
        public OrderDirection ApprovalDecision { get; set; }
        public OrderDirection Subject { get; set; }
        public OrderDirection Department { get; set; }
        /// <summary>
        /// Null means no custom-field sort.
        /// </summary>
        public TicketCustomFieldOrderingModel CustomFields { get; set; }
    }
}
