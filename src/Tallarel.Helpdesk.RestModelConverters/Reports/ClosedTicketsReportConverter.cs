/*
 * Turns a closed-ticket report request from the REST layer into domain report Parameters. Convert
 * parses and checks the report type, copies the date range and flags, and fills each id list
 * through a helper. Each helper either takes the caller's ids or, when the matching All flag is
 * set, loads every id from the user service or from a repository that includes deleted records. As
 * a result, Parameters gets an array for every list and never null.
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
using Tallarel.Helpdesk.Reports.ClosedTicketsReport;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Reports
{
    internal class ClosedTicketsReportConverter : IRestModelConverter<ClosedTicketParameters, Parameters>
    {
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;
        private readonly IDepartmentRepositoryWithDeleted _departmentRepository;
        private readonly IPriorityRepositoryWithDeleted _priorityRepository;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IUserService _userService;

        public ClosedTicketsReportConverter(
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

        public Parameters Convert(ClosedTicketParameters model)
        {
            ReportType reportType;
            // This Enum.TryParse overload is case-sensitive and also accepts numeric strings such
            // as "999" even when no member has that value; a null or unmatched name fails and
            // throws.
            if (!Enum.TryParse(model.ReportType, out reportType))
            {
                throw new ArgumentException<ReportType>($"Unable to resolve the report type.");
            }

            // Narrows the parsed value to the seven closed-ticket kinds, so a current-ticket type
            // or a bare number that parsed above is still rejected before any repository is
            // queried.
            Require.IsTrue(
                reportType == ReportType.ClosedTicketsDays
                || reportType == ReportType.ClosedTicketsWeeks
                || reportType == ReportType.ClosedTicketsMonths
                || reportType == ReportType.ClosedTicketsAssignees
                || reportType == ReportType.ClosedTicketsCategories
                || reportType == ReportType.ClosedTicketsPriorities
                || reportType == ReportType.ClosedTicketsDepartments, () =>
                    new ArgumentException<Report>("incorect report type"));
            // The id helpers run in initializer order (assignees, priorities, categories,
            // departments), so a malformed GUID in the priority list throws before category
            // strings are parsed.
            return new Parameters
            {
                ReportType = reportType,
                StartDate = model.StartDate,
                EndDate = model.EndDate,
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

        private int[] GetAssigneeIds(ClosedTicketParameters model)
        {
            if (model.AllAssignees)
            {
                // Agents and admins, deleted ones included, form one half of the all-assignees
                // set.
                var technicianIds = this._userService.GetUsersWithDeleted()
                    .Where(u => u.UserRoleHd == UserRoleHd.Agent || u.UserRoleHd == UserRoleHd.Admin)
                    .Select(u => u.Id);
                // The other half is every user ever set as assignee on any ticket, deleted tickets
                // included, which also covers users who no longer hold an agent or admin role.
                var assigneeIds = this._ticketRepository.GetAllWithDeleted()
                    .Where(t => t.Assignee != null)
                    .Select(t => t.Assignee.Id)
                    .Distinct();
                // Union drops duplicates: technicians {1, 2} and assignees {2, 5} give {1, 2, 5}.
                return technicianIds.Union(assigneeIds).ToArray();
            }
            // Without the All flag, a null list becomes an empty array.
            return (model.AssigneeIds ?? Enumerable.Empty<int>()).ToArray();
        }

        private Guid[] GetCategoryIds(ClosedTicketParameters model)
        {
            // With AllCategories the caller's list is ignored; otherwise each string goes through
            // new Guid, which throws FormatException on malformed text such as "abc".
            return model.AllCategories
                ? this._categoryRepository.GetAllWithDeleted().Select(c => c.Id).ToArray()
                : (model.CategoryIds ?? Enumerable.Empty<string>()).Select(c => new Guid(c)).ToArray();
        }

        private int[] GetDepartmentIds(ClosedTicketParameters model)
        {
            return model.AllDepartments
                ? this._departmentRepository.GetAllWithDeleted().Select(d => d.Id).ToArray()
                : (model.DepartmentIds ?? Enumerable.Empty<int>()).ToArray();
        }

        private Guid[] GetPriorityIds(ClosedTicketParameters model)
        {
            // Same rule as categories: the All flag wins over any ids sent, and each sent id must
            // be valid GUID text.
            return model.AllPriorities
                ? this._priorityRepository.GetAllWithDeleted().Select(p => p.Id).ToArray()
                : (model.PriorityIds ?? Enumerable.Empty<string>()).Select(p => new Guid(p)).ToArray();
        }
    }
}
