/*
 * Builds domain Parameters for a current-ticket report from its REST request, following the same
 * path as the closed-ticket converter but with no date range. Convert parses the report type and
 * limits it to current-ticket kinds, copies the flags, and fills each id list through a helper.
 * When an All flag is set, the helper loads every id, including deleted records, from the user
 * service or a repository. Otherwise it uses the caller's ids, turning a null list into an empty
 * array.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModels.Resources.Reports;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.nVision.Web.Exceptions;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestModelConverters.Reports
{
    internal class CurrentTicketReportConverter : IRestModelConverter<CurrentTicketParameters, Parameters>
    {
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;
        private readonly IDepartmentRepositoryWithDeleted _departmentRepository;
        private readonly IPriorityRepositoryWithDeleted _priorityRepository;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IUserService _userService;

        public CurrentTicketReportConverter(
            IUserService userService,
            IPriorityRepositoryWithDeleted priorityRepository,
            ICategoryRepositoryWithDeleted categoryRepository,
            IDepartmentRepositoryWithDeleted departmentRepository,
            ITicketRepositoryWithDeleted ticketRepository)
        {
            this._userService = userService;
            this._priorityRepository = priorityRepository;
            this._categoryRepository = categoryRepository;
            this._departmentRepository = departmentRepository;
            this._ticketRepository = ticketRepository;
        }

        public Parameters Convert(CurrentTicketParameters model)
        {
            ReportType reportType;
            // Case-sensitive parse; numeric text like "42" succeeds even with no matching member,
            // while null or an unknown name throws here.
            if (!Enum.TryParse(model.ReportType, out reportType))
            {
                throw new ArgumentException<ReportType>($"Unable to resolve the report type.");
            }

            // Only the five current-ticket kinds pass, which also rejects closed-ticket types and
            // undefined numbers that parsed above.
            Require.IsTrue(
                reportType == ReportType.CurrentTicketsSummary
                || reportType == ReportType.CurrentTicketsAssignees
                || reportType == ReportType.CurrentTicketsCategories
                || reportType == ReportType.CurrentTicketsPriorities
                || reportType == ReportType.CurrentTicketsDepartments, () =>
                    new ArgumentException<Report>("incorrect report type"));
            // No date fields are copied here; the id helpers run in the order listed, so the first
            // invalid id stops the conversion.
            return new Parameters
            {
                ReportType = reportType,
                AllAssignees = model.AllAssignees,
                AssigneeIds = this.GetAssigneeIds(model),
                Unassigned = model.Unassigned,
                AllPriorities = model.AllPriorities,
                PriorityIds = this.GetPriorityIds(model),
                AllCategories = model.AllCategories,
                CategoryIds = this.GetCategoryIds(model),
                AllDepartments = model.AllDepartments,
                DepartmentIds = this.GetDepartmentIds(model),
                NoDepartments = model.NoDepartments
            };
        }

        private int[] GetAssigneeIds(CurrentTicketParameters model)
        {
            if (model.AllAssignees)
            {
                // Agents and admins, deleted ones included, are always part of the all-assignees
                // set.
                var technicianIds = this._userService.GetUsersWithDeleted()
                    .Where(u => u.UserRoleHd == UserRoleHd.Agent || u.UserRoleHd == UserRoleHd.Admin)
                    .Select(u => u.Id);
                // Adds anyone ever assigned to a ticket, deleted tickets included, even if their
                // role has since changed.
                var assigneeIds = this._ticketRepository.GetAllWithDeleted()
                    .Where(t => t.Assignee != null)
                    .Select(t => t.Assignee.Id)
                    .Distinct();
                // Union removes overlap: {3, 4} with {4, 9} gives {3, 4, 9}.
                return technicianIds.Union(assigneeIds).ToArray();
            }
            return (model.AssigneeIds ?? Enumerable.Empty<int>()).ToArray();
        }

        private Guid[] GetCategoryIds(CurrentTicketParameters model)
        {
            // The All flag makes the sent list irrelevant; otherwise every string must be valid
            // GUID text, or new Guid throws.
            return model.AllCategories
                ? this._categoryRepository.GetAllWithDeleted().Select(c => c.Id).ToArray()
                : (model.CategoryIds ?? Enumerable.Empty<string>()).Select(c => new Guid(c)).ToArray();
        }

        private int[] GetDepartmentIds(CurrentTicketParameters model)
        {
            // A null department list with the flag off yields an empty array.
            return model.AllDepartments
                ? this._departmentRepository.GetAllWithDeleted().Select(d => d.Id).ToArray()
                : (model.DepartmentIds ?? Enumerable.Empty<int>()).ToArray();
        }

        private Guid[] GetPriorityIds(CurrentTicketParameters model)
        {
            return model.AllPriorities
                ? this._priorityRepository.GetAllWithDeleted().Select(p => p.Id).ToArray()
                : (model.PriorityIds ?? Enumerable.Empty<string>()).Select(p => new Guid(p)).ToArray();
        }
    }
}
