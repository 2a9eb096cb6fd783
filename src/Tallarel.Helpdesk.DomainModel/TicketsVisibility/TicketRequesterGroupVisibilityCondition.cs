/*
 * Defines a visibility condition that holds a set of user groups and combines with other
 * conditions through the inherited Operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    using Helpdesk.DomainModel.Users;

    public class TicketRequesterGroupVisibilityCondition : TicketVisibilityCondition
    {
        //relations
        public virtual ICollection<UserGroup> Groups { get; set; }

        /// <summary>
        /// The clone gets a new Id and a new list that holds the same UserGroup objects. Groups
        /// must not be null.
        /// </summary>
        public override TicketVisibilityCondition Clone()
        {
            return new TicketRequesterGroupVisibilityCondition
            {
                Id = Guid.NewGuid(),
                Operator = Operator,
                Groups = Groups.ToList()
            };
        }
    }
}
