/*
 * Describes an automation action that sets a ticket's category by its Guid. The Action alias is
 * needed because System is also imported, and there Action names a delegate type.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Action = Tallarel.Helpdesk.DomainModel.Automations.Action;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SetTicketCategoryAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.SetTicketCategory;

        public Guid CategoryId { get; set; }

        public SetTicketCategoryAction(Guid categoryId)
        {
            CategoryId = categoryId;
        }
        protected SetTicketCategoryAction()
        {

        }
    }
}
