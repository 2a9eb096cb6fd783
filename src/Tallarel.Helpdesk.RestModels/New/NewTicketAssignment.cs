/*
 * Property bag for an assignment rule: a user id, an active flag, a quantifier and conditions
 * whose classes are chosen by BaseTicketAssignmentCondition's "type" discriminator.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewTicketAssignment
    {
        public List<BaseTicketAssignmentCondition> Conditions { get; set; }
        public bool IsActive { get; set; }
        public QuantifierTicketAssignment Quantifier { get; set; }
        public int UserId { get; set; }
    }
}
