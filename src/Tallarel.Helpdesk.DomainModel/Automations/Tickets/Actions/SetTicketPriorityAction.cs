/*
 * Wraps the priority for a set-ticket-priority action; Type always returns SetTicketPriority.
 * Equals is true only for another SetTicketPriorityAction, or a subclass of it, whose Priority is
 * == to this one's.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class SetTicketPriorityAction:AutomationAction
    {
        public SetTicketPriorityAction(Priority priority):base()
        {
            this.Priority = priority;
        }

        protected SetTicketPriorityAction() : base() { }

        public override TicketActionType Type
        {
            get
            {
                return TicketActionType.SetTicketPriority;
            }
        }
       

        public override bool Equals(AutomationAction other)
        {
            return other is SetTicketPriorityAction && ((SetTicketPriorityAction)other).Priority == this.Priority;
        }
    }
}
