/*
 * Condition on a ticket's category, matching a set of categories through a CategoryOperator. The
 * clone points to the same category collection as the source, so adding to one shows in the other;
 * the clone gets a new Id.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketCategoryViewCondition : ViewCondition
    {
        public virtual ICollection<Category> Argument { get; set; }
        public CategoryOperator Operator { get; set; }
        public override Subject Subject => Subject.Category;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketCategoryViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketCategoryViewCondition()
        {
        }
    }
}
