/*
 * Condition on the device related to a ticket, matching a set of devices through a
 * RelatedDeviceOperator. Cloning copies the operator and the same device collection reference; the
 * clone gets a new Id, Order 0 and no View.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketRelatedDeviceViewCondition : ViewCondition
    {
        public virtual ICollection<Device> Argument { get; set; }
        public RelatedDeviceOperator Operator { get; set; }
        public override Subject Subject => Subject.RelatedDevice;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketRelatedDeviceViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketRelatedDeviceViewCondition()
        {
        }
    }
}
