/*
 * Holds a condition on a ticket's related device changing, using a FullChangedWithSetOperator and
 * a device to test. Type is TicketRelatedDevice, shared with RelatedDeviceCondition, which uses
 * FullOperatorIs instead.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RelatedDeviceChangedCondition : AutomationCondition, ITicketConditionType
    {
        public RelatedDeviceChangedCondition( FullChangedWithSetOperator @operator, Device device )
        {
            Operator = @operator;
            Argument = device;
        }

        protected RelatedDeviceChangedCondition()
        {
        }

        /// <summary>
        /// The device the operator refers to.
        /// </summary>
        public virtual Device Argument { get; set; }
        public FullChangedWithSetOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketRelatedDevice;
    }
}
