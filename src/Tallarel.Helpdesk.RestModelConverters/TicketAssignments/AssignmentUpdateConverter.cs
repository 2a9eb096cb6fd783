/*
 * Maps a partial ticket assignment update onto a TicketAssignmentUpdater: each field whose
 * NeedsUpdate flag is set is copied, and the rest are left unset. Incoming conditions are handed
 * one by one to the TicketAssignmentConditionProvider, which picks a factory by condition type.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Vision.Web.PropertyUpdater;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments
{
    internal class AssignmentUpdateConverter : IRestModelConverter<AssignmentUpdate, TicketAssignmentUpdater>
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly TicketAssignmentConditionProvider _ticketAssignmentCondition;

        public AssignmentUpdateConverter(ICategoryRepository categoryRepository,
            IDepartmentRepository departmentRepository,
            TicketAssignmentConditionProvider ticketAssignmentCondition)
        {
            _categoryRepository = categoryRepository;
            _departmentRepository = departmentRepository;
            _ticketAssignmentCondition = ticketAssignmentCondition;
        }

        public TicketAssignmentUpdater Convert(AssignmentUpdate assignmentUpdate)
        {
            // new Guid throws on an Id that is not a GUID string, so nothing else gets mapped.
            var ticketAssignmentUpdater = new TicketAssignmentUpdater
            {
                Id = new Guid(assignmentUpdate.Id),
            };
            if (assignmentUpdate.UserId.NeedsUpdate)
            {
                ticketAssignmentUpdater.UserId = assignmentUpdate.UserId;
            }

            if (assignmentUpdate.IsActive.NeedsUpdate)
            {
                ticketAssignmentUpdater.IsActive = assignmentUpdate.IsActive;
            }

            if (assignmentUpdate.Conditions.NeedsUpdate)
            {
                // A null list with NeedsUpdate set clears the conditions rather than leaving them
                // unchanged.
                if (assignmentUpdate.Conditions.NewValue == null)
                {
                    ticketAssignmentUpdater.TicketAssignmentConditions = default;
                }
                else
                {

                    // ToList runs every CreateCondition call here, so a parse failure or a missing
                    // factory surfaces from Convert itself; two incoming conditions yield a
                    // two-item list.
                    ticketAssignmentUpdater.TicketAssignmentConditions =
                        assignmentUpdate.Conditions.NewValue.Select(x =>
                        {
                            return _ticketAssignmentCondition.CreateCondition(x);
                        }).ToList();
                }
            }

            if (assignmentUpdate.Quantifier.NeedsUpdate)
            {
                // Unlike the other fields, only NewValue is copied, into TicketAssignmentTickets.
                ticketAssignmentUpdater.TicketAssignmentTickets = assignmentUpdate.Quantifier.NewValue;

            }

            return ticketAssignmentUpdater;
        }
    }
}
