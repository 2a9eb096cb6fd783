/*
 * Wraps a target TicketStatus, declared here as its own public property, for a set-status action;
 * Type always returns SetTicketStatus. Equals is true only for another SetTicketStatusAction, or a
 * subclass of it, with an == status.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class SetTicketStatusAction:AutomationAction
    {
        public SetTicketStatusAction(TicketStatus ticketStatus):base()
        {
            this.TicketStatus = ticketStatus;
        }

        protected SetTicketStatusAction() : base() { }

        public override TicketActionType Type
        {
            get
            {
                return TicketActionType.SetTicketStatus;
            }
        }
        
        public TicketStatus TicketStatus { get; set; }

        public override bool Equals(AutomationAction other)
        {
            return other is SetTicketStatusAction && ((SetTicketStatusAction)other).TicketStatus == this.TicketStatus;
        }
    }
}
