/*
 * Converts a ticket assignment rule into its REST form: the assigned user's id and the active
 * flag, plus the category and department conditions as their ToString text. Each condition comes
 * with the list of ids it applies to.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using System.Linq;
using RestTicketAssignment = Tallarel.Helpdesk.RestModels.Resources.TicketAssignment;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    [Presenter(typeof(TicketAssignment))]
    public class TicketAssignmentPresenter : IPresenter<TicketAssignment, RestTicketAssignment>
    {
        public RestModels.Resources.TicketAssignment Present(TicketAssignment presentable)
        {
            return new RestModels.Resources.TicketAssignment
            {
                Id = presentable.Id.ToString(),
                UserId = presentable.User.Id,
                IsActive = presentable.IsActive,
                AssignmentCategoryCondition = presentable.AssignmentCategoryCondition.ToString(),
                Categories = presentable.Categories?.Select(c => c.Id.ToString()).ToList(),
                AssignmentDepartmentCondition = presentable.AssignmentDepartmentCondition.ToString(),
                Departments = presentable.Departments?.Select(d => d.Id).ToList(),
            };
        }
    }
}
