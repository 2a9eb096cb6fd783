/*
 * Describes an automation action that sets a ticket to a given TicketStatus. The property shares
 * its type's name. The protected constructor leaves the property at that type's default value.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Devices;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SetTicketStatusAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.SetTicketStatus;

        public TicketStatus TicketStatus { get; set; }

        public SetTicketStatusAction(TicketStatus ticketStatus)
        {
            TicketStatus = ticketStatus;
        }
        protected SetTicketStatusAction()
        {
        }

    }
}
