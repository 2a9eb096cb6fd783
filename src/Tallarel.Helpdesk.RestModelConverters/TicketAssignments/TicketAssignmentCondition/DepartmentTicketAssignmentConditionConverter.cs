/*
 * Builds a department condition for ticket assignment. It keeps the request's operator and, for
 * operators that compare against departments, the departments whose integer Id appears in the
 * arguments.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments.TicketAssignmentCondition
{
    public class DepartmentTicketAssignmentConditionConverter : ISingleTicketAssignmentConditionFactory
    {
        private readonly IDepartmentRepository _departmentRepository;

        public DepartmentTicketAssignmentConditionConverter(IDepartmentRepository departmentRepository)
        {
            _departmentRepository = departmentRepository;
        }

        public DomainModel.TicketAssignmentCondition.TicketAssignmentCondition Create(BaseTicketAssignmentCondition baseModel)
        {
            var ticketAssignmentModel = (DepartmentTicketAssignmentConditionModel)baseModel;

            // Stays null for any other operator, and that operator's arguments are ignored.
            List<Department> departments = null;

            // Only these two operators read Arguments.
            if (ticketAssignmentModel.Operator == TicketAssignmentDepartmentCondition.IsSetAndEqual ||
                       ticketAssignmentModel.Operator == TicketAssignmentDepartmentCondition.IsNotSetOrSetAndEqual)
            {
                var ids = new List<int>();

                if (ticketAssignmentModel.Arguments != null)
                {
                    // int.Parse throws on a non-numeric argument.
                    ids = ticketAssignmentModel.Arguments.Select(int.Parse).ToList();
                }


                // No ids gives null, not an empty list, so an empty argument list looks the same
                // as an operator without arguments; arguments "3" and "7" keep departments 3 and 7
                // if they exist.
                departments = ids.Any() ? _departmentRepository.GetAll().Where(x => ids.Contains(x.Id)).ToList() : null;
            }

            var condition = new DepartmentTicketAssignmentCondition()
            {
                AssignmentDepartmentCondition = ticketAssignmentModel.Operator,
                Id = Guid.NewGuid(),
                Departments = departments
            };

            return condition;
        }
    }
}
