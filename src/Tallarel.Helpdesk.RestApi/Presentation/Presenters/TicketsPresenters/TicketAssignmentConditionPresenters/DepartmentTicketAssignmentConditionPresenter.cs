/*
 * Converts a department-based assignment condition into its REST get model, carrying the
 * condition's operator and its departments as presented by an injected department presenter. Any
 * other condition subtype, or a null input, makes Present throw.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAssignmentConditionPresenters
{
    public class DepartmentTicketAssignmentConditionPresenter : IPresenter<TicketAssignmentCondition, BaseTicketAssignmentConditionGetModel>
    {
        private readonly IPresenter<DomainModel.DevicesAndDepartments.Department, Department> _departmentPresenter;

        public DepartmentTicketAssignmentConditionPresenter(
            IPresenter<DomainModel.DevicesAndDepartments.Department, Department> departmentPresenter)
        {
            _departmentPresenter = departmentPresenter;
        }

        public BaseTicketAssignmentConditionGetModel Present(TicketAssignmentCondition presentable)
        {
            var condition = presentable as DepartmentTicketAssignmentCondition;
            if (condition != null)
            {
                // GetValueOrDefault turns a missing operator into the default value of its type.
                // Arguments is null rather than an empty list when there are no departments,
                // unlike the category and user group presenters. With two departments, it holds
                // two presented entries in source order.
                return new DepartmentTicketAssignmentConditionGetModel()
                {
                    Operator = condition.AssignmentDepartmentCondition.GetValueOrDefault(),
                    Arguments = condition.Departments.Any() ? condition.Departments.ToList().Select(x => _departmentPresenter.Present(x)).ToList() : null
                };
            }

            throw new Exception("Incorrect argument type during service point condition present");
        }
    }
}
