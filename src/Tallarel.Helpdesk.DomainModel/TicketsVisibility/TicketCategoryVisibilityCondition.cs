/*
 * Defines a visibility condition that holds a set of categories and combines with other conditions
 * through the inherited Operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    using Helpdesk.DomainModel;
    using Helpdesk.DomainModel.Users;

    public class TicketCategoryVisibilityCondition : TicketVisibilityCondition
    {
        //relations
        public virtual ICollection<Category> Categories { get; set; }

        /// <summary>
        /// The clone gets a new Id and a new list that holds the same Category objects, so changing
        /// one list does not change the other. Categories must not be null.
        /// </summary>
        public override TicketVisibilityCondition Clone()
        {
            return new TicketCategoryVisibilityCondition
            {
                Id = Guid.NewGuid(),
                Operator = Operator,
                Categories = Categories.ToList()
            };
        }
    }
}
