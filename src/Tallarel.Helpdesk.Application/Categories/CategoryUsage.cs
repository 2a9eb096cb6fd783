/*
 * Result of a category usage check, gathering the unclosed tickets, articles, automations and
 * ticket assignments that refer to one category.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Categories
{
    public class CategoryUsage
    {
        public IEnumerable<Ticket> UnclosedTickets { get; set; }
        public IEnumerable<Article> Articles { get; set; }
        public IEnumerable<Automation> Automations { get; set; }
        public IEnumerable<TicketAssignment> TicketAssignments { get; set; }
    }
}
