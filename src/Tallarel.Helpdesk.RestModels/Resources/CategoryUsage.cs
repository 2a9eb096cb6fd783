/*
 * Reports whether a category is referenced, listing the referencing tickets, closed tickets,
 * articles, automations and ticket assignments as string sequences. IsInUse is a plain property
 * set on its own and is not computed from those lists.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class CategoryUsage
	{
        public bool IsInUse { get; set; }
        public IEnumerable<string> Tickets { get; set; }
        public IEnumerable<string> ClosedTickets { get; set; }
        public IEnumerable<string> Articles { get; set; }
        public IEnumerable<string> Automations { get; set; }
        public IEnumerable<string> TicketAssignments { get; set; }
    }
}
