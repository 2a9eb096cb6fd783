/*
 * Search hit for a ticket: string and integer ids, status, last update time, subject and the
 * integer requester id.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class TicketSearchResult
    {
        public string Id { get; set; }
        public int DisplayId { get; set; }
        public string Status { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string Subject { get; set; }
        public int RequesterId { get; set; }
    }
}
