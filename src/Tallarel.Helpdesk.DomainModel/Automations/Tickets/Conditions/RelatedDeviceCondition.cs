/*
 * Holds a condition testing a ticket's current related device with a FullOperatorIs operator. Type
 * is TicketRelatedDevice, the same value RelatedDeviceChangedCondition returns.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RelatedDeviceCondition : AutomationCondition, ITicketConditionType
    {
        public RelatedDeviceCondition( FullOperatorIs @operator, Device device )
        {
            Operator = @operator;
            Argument = device;
        }

        protected RelatedDeviceCondition()
        {
        }

        /// <summary>
        /// The device compared against the ticket's related device.
        /// </summary>
        public virtual Device Argument { get; set; }
        public FullOperatorIs Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketRelatedDevice;
    }
}
