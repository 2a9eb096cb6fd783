/*
 * Holds a condition testing the department of a ticket's related device with a FullOperatorIs
 * operator. Type is TicketRelatedDeviceDepartment.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RelatedDeviceDepartmentCondition : AutomationCondition, ITicketConditionType
    {
        public RelatedDeviceDepartmentCondition( FullOperatorIs @operator, Department department )
        {
            Operator = @operator;
            Argument = department;
        }

        protected RelatedDeviceDepartmentCondition()
        {
        }

        /// <summary>
        /// The department the operator compares with.
        /// </summary>
        public virtual Department Argument { get; set; }
        public FullOperatorIs Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketRelatedDeviceDepartment;
    }
}
