/*
 * Wraps the related device for a set-related-device action; Type always returns
 * SetTicketRelatedDevice. Equals is true only for another SetTicketRelatedDeviceAction, or a
 * subclass of it, whose RelatedDevice is == to this one's, so a null device equals only a null
 * device.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class SetTicketRelatedDeviceAction: AutomationAction
    {
        public SetTicketRelatedDeviceAction(Device relatedDevice):base() {
            this.RelatedDevice = relatedDevice;
        }

        protected SetTicketRelatedDeviceAction() : base() { }

        public override TicketActionType Type
        {
            get
            {
                return TicketActionType.SetTicketRelatedDevice;
            }
        }
        
        public override bool Equals(AutomationAction other)
        {
            return other is SetTicketRelatedDeviceAction && ((SetTicketRelatedDeviceAction)other).RelatedDevice == this.RelatedDevice;
        }
    }
}
