/*
 * Pairs a custom field id with the raw text value to filter on.
 */
using System;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class TicketCustomFieldSpecificationModel
    {
        public string Value { get; set; }
        public Guid CustomFieldId { get; set; }
    }
}
