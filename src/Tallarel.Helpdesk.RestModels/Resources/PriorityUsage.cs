/*
 * Same shape as CategoryUsage without articles and ticket assignments: an in-use flag plus the
 * referencing tickets, closed tickets and automations.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class PriorityUsage
    {
        public bool IsInUse { get; set; }
        public IEnumerable<string> Tickets { get; set; }
        public IEnumerable<string> ClosedTickets { get; set; }
        public IEnumerable<string> Automations { get; set; }
    }
}
