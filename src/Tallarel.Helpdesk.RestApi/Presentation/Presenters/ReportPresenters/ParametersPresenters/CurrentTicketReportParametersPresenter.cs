/*
 * Builds the open-ticket report settings resource. Each stored id list is checked against a source
 * that includes deleted records, and each match is shaped by that kind's own injected presenter.
 * The remaining scalar values are copied across directly. The dependencies are set once in the
 * constructor and only read afterwards.
 */
using System.Linq;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ParametersPresenters
{
    /// <summary>
    /// Turns saved open-ticket report settings into the interface shape. It matches the
    /// closed-ticket presenter except that it carries no date range.
    /// </summary>
    public class CurrentTicketReportParametersPresenter : IPresenter<Parameters, CurrentTicketReportParameters>
    {
        /// <summary>
        /// Each kind of entity has its own source and presenter pair. The source resolves the
        /// stored ids and the presenter shapes each match, so replacing one pair changes only that
        /// kind's list.
        /// </summary>
        private readonly IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.Category> _categoryPresenter;
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;
        private readonly IPresenter<Department, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department> _departmentPresenter;
        private readonly IDepartmentRepositoryWithDeleted _departmentRepository;
        private readonly IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> _priorityPresenter;
        private readonly IPriorityRepositoryWithDeleted _priorityRepository;
        /// <summary>
        /// Agents are the one kind fetched through a user service instead of a repository. Their
        /// output also goes through AsUserExtended after presenting.
        /// </summary>
        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IUserService _userService;

        /// <summary>
        /// The constructor only stores its dependencies and checks none of them. A null dependency
        /// shows up only when Present dereferences it.
        /// </summary>
        public CurrentTicketReportParametersPresenter(
            IUserService userService,
            IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            ICategoryRepositoryWithDeleted categoryRepository,
            IPresenter<Category, Tallarel.Helpdesk.RestModels.Resources.Categories.Category> categoryPresenter,
            IPriorityRepositoryWithDeleted priorityRepository,
            IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter,
            IDepartmentRepositoryWithDeleted departmentRepository,
            IPresenter<Department, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department> departmentPresenter)
        {
            _userService = userService;
            _userPresenter = userPresenter;
            _categoryRepository = categoryRepository;
            _categoryPresenter = categoryPresenter;
            _priorityRepository = priorityRepository;
            _priorityPresenter = priorityPresenter;
            _departmentRepository = departmentRepository;
            _departmentPresenter = departmentPresenter;
        }

        /// <summary>
        /// Deleted agents, categories, priorities and departments are still looked up, so older
        /// saved settings keep showing them. Ids without a match are dropped without error, and
        /// output order is the repository's. The All, Unassigned and NoDepartments flags pass
        /// through untouched.
        /// </summary>
        public CurrentTicketReportParameters Present(Parameters presentable)
        {
            // Filtering runs over the source rows, not over the id list. So CategoryIds {5, 5, 2}
            // yields categories 2 and 5 once each, and AssigneeIds {3, 9} with no user 9 yields
            // one assignee. Only the assignee query is materialised with ToArray before
            // presenting; the other three lists apply Select directly to the repository results.
            return new CurrentTicketReportParameters
            {
                ReportType = presentable.ReportType.ToString(),
                AllAssignees = presentable.AllAssignees,
                Assignees = _userService.GetUsersWithDeleted().Where(u => presentable.AssigneeIds.Contains(u.Id)).ToArray().Select(u => _userPresenter.Present(u).AsUserExtended()).ToArray(),
                Unassigned = presentable.Unassigned,
                AllCategories = presentable.AllCategories,
                Categories = _categoryRepository.GetAllWithDeleted().Where(c => presentable.CategoryIds.Contains(c.Id)).Select(_categoryPresenter.Present).ToArray(),
                AllPriorities = presentable.AllPriorities,
                Priorities = _priorityRepository.GetAllWithDeleted().Where(p => presentable.PriorityIds.Contains(p.Id)).Select(_priorityPresenter.Present).ToArray(),
                AllDepartments = presentable.AllDepartments,
                Departments = _departmentRepository.GetAllWithDeleted().Where(d => presentable.DepartmentIds.Contains(d.Id)).Select(_departmentPresenter.Present).ToArray(),
                NoDepartments = presentable.NoDepartments

            };
        }
    }
}
