/*
 * Describes an automation action that sets a ticket's related device by a string id, stored as
 * given without checks. The protected parameterless constructor leaves the id null and is
 * reachable only from derived types.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Devices;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SetTicketRelatedDeviceAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.SetRelatedDevice;

        public string RelatedDeviceId { get; set; }

        public SetTicketRelatedDeviceAction(string relatedDeviceId)
        {
            RelatedDeviceId = relatedDeviceId;
        }

        protected SetTicketRelatedDeviceAction()
        {

        }
    }
}
