/*
 * Parameter holders for ticket statistics: a ticket filter model, and an optional From/To date
 * range where either end may be null.
 */
using System;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetTicketStatsQueryParams
    {
        public TicketQueryModel Filter { get; set; }
    }

    public class GetTicketStatsDateParams
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }
}
