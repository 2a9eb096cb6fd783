/*
 * A ticket assignment condition that carries a collection of categories.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition
{
    public class CategoryTicketAssignmentCondition : TicketAssignmentCondition
    {
        public virtual ICollection<Category> Categories { get; set; }
    }
}
