/*
 * Records a change of a ticket's related device; unlike the other change events here it takes both
 * old and new values from the caller instead of reading the ticket.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketRelatedDeviceChangedEvent : TicketEvent
    {
        internal TicketRelatedDeviceChangedEvent(Origin origin, Ticket ticket, Device newRelatedDevice, Device oldRelatedDevice)
            : base(origin, ticket, TicketEventType.RelatedDeviceChanged, false)
        {
            NewRelatedDevice = newRelatedDevice;
            OldRelatedDevice = oldRelatedDevice;
        }

        protected TicketRelatedDeviceChangedEvent() { }
    }
}
