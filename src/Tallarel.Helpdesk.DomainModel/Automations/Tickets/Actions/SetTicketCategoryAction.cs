/*
 * Wraps the category for a set-ticket-category action; Type always returns SetTicketCategory.
 * Equals is true only for another SetTicketCategoryAction, or a subclass of it, whose Category is
 * == to this one's.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class SetTicketCategoryAction : AutomationAction
    {

        public SetTicketCategoryAction(Category category) : base()
        {
            this.Category = category;
        }

        protected SetTicketCategoryAction() : base(){}

        public override TicketActionType Type
        {
            get
            {
                return TicketActionType.SetTicketCategory;
            }
        }

       
        public override bool Equals(AutomationAction other)
        {
            return other is SetTicketCategoryAction && ((SetTicketCategoryAction)other).Category == this.Category;
        }

    }
}
