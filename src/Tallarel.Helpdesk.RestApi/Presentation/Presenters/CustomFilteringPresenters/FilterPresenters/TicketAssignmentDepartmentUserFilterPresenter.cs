/*
 * Presents a ticket assignment department filter as a DepartmentFilter. The department is
 * optional, so its name and id may be null. The nullable WithDepartment choice is spread over two
 * boolean fields.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class TicketAssignmentDepartmentUserFilterPresenter : AUserFilterPresenter<DepartmentFilter, TicketAssignmentDepartmentFilter>
    {
        public TicketAssignmentDepartmentUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        public override DepartmentFilter Present(TicketAssignmentDepartmentFilter presentable)
        {
            var result = base.Present(presentable);
            // When WithDepartment is set, the two flags are complements: true gives WithDepartment
            // true and WithoutDepartment false, and false gives the reverse. When it is null, both
            // keep their defaults.
            if (presentable.WithDepartment.HasValue)
            {
                result.WithDepartment = presentable.WithDepartment.Value;
                result.WithoutDepartment = !presentable.WithDepartment.Value;
            }

            return result;
        }

        protected override string GetLabel(TicketAssignmentDepartmentFilter filter)
        {
            // Returns null when no department is set.
            return filter.Department?.Name;
        }

        protected override string GetValue(TicketAssignmentDepartmentFilter filter)
        {
            // A missing department yields a null value through the null-conditional chain.
            return filter.Department?.Id.ToString();
        }
    }
}
