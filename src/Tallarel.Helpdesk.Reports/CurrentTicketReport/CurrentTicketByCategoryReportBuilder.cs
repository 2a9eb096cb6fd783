/*
 * Groups the current-ticket report by category, with one row per requested category keyed by its
 * id, the base class's totals and no extra rows.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
    internal class CurrentTicketByCategoryReportBuilder : BaseCurrentTicketReportBuilder<Category, CurrentTicketResult>
    {
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;

        public CurrentTicketByCategoryReportBuilder(ITicketContext ticketContext, 
            ICategoryRepositoryWithDeleted categoryRepository, 
            IJsonObjectSerializer jsonObjectSerializer, 
            IDateTimeProvider dateTimeProvider) : base(ticketContext, jsonObjectSerializer, dateTimeProvider)
        {
            _categoryRepository = categoryRepository;
        }

        public override ReportType ReportType => ReportType.CurrentTicketsCategories;

        protected override System.Func<CurrentTicket, bool> FilterPredicate(Category element) => t => t.CategoryId == element.Id;

        /// <summary>
        /// Deleted categories are fetched too; the order puts active before deleted, labelled
        /// before unlabelled, then sorts by label name and then by category name.
        /// </summary>
        protected override IEnumerable<Category> GetDataRange(Parameters parameters) => _categoryRepository.GetAllWithDeleted()
            .Where(c => parameters.CategoryIds.Contains(c.Id)).OrderBy(c => c.Deleted).ThenByDescending(c => c.Label != null)
            .ThenBy(c => c.Label != null ? c.Label.Name : string.Empty).ThenBy(c => c.Name).ToList();

        protected override object PresentIdentifier(Category category) => category.Id;

        /// <summary>
        /// A deleted category gets a row only if it still has tickets; active categories always get
        /// one.
        /// </summary>
        protected override bool SkipElementBasedOnIdentifierData(IEnumerable<CurrentTicket> filteredTickets, Category category) =>
            category.Deleted && !filteredTickets.Any();
    }
}
