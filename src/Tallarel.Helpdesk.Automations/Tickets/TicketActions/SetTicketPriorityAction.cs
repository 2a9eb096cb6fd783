/*
 * Describes an automation action that sets a ticket's priority by its Guid, stored without checks,
 * so Guid.Empty is accepted. The alias keeps Action from resolving to System.Action.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Action = Tallarel.Helpdesk.DomainModel.Automations.Action;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SetTicketPriorityAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.SetTicketPriority;

        public Guid PriorityId { get; set; }

        public SetTicketPriorityAction(Guid priorityId)
        {
            PriorityId = priorityId;
        }

        protected SetTicketPriorityAction()
        {
        }
    }
}
