/*
 * Condition on the department of a ticket's related device, matching a set of departments through
 * a RelatedDeviceDepartmentOperator. It has its own Subject, apart from the related device
 * condition. A clone shares the department collection object, gets a new Id, and does not copy
 * Order or View.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketRelatedDeviceDepartmentViewCondition : ViewCondition
    {
        public virtual ICollection<Department> Argument { get; set; }
        public RelatedDeviceDepartmentOperator Operator { get; set; }
        public override Subject Subject => Subject.RelatedDeviceDepartment;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketRelatedDeviceDepartmentViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketRelatedDeviceDepartmentViewCondition()
        {
        }
    }
}
