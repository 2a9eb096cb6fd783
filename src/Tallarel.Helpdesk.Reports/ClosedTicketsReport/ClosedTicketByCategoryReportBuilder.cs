/*
 * Builds the closed-tickets report with one row per selected category by filling the hooks of
 * BaseClosedTicketReportBuilder. It has no extra unassigned item, so it returns a plain
 * ClosedTicketResult, and IncludeAverage is off. Deleted categories appear only if some ticket
 * matched them.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketByCategoryReportBuilder : BaseClosedTicketReportBuilder<Category, ClosedTicketResult>
	{
		#region Fields

		private readonly ICategoryRepositoryWithDeleted _categoryRepository;

		#endregion

		#region Constructors

		public ClosedTicketByCategoryReportBuilder(ITicketContext ticketContext,
												   ICategoryRepositoryWithDeleted categoryRepository,
												   IJsonObjectSerializer jsonObjectSerializer,
												   DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_categoryRepository = categoryRepository;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsCategories;
		protected override bool IncludeAverage => false;

		#endregion

		#region Methods
		
		protected override Func<ClosedTicket, bool> FilterPredicate(Category category, Parameters parameters) => t => t.CategoryId == category.Id;

		protected override IEnumerable<Category> GetDataRange(Parameters parameters)
		{
			// Deleted categories sort last. Among the rest, labelled categories come first because
			// the descending sort puts true ahead, then they sort by label name and then by
			// category name. Example: an active category "B" with a label and an active unlabelled
			// "A" come out as B, then A.
			return _categoryRepository.GetAllWithDeleted()
									  .Where(c => parameters.CategoryIds.Contains(c.Id))
									  .OrderBy(c => c.Deleted)
									  .ThenByDescending(c => c.Label != null)
									  .ThenBy(c => c.Label != null ? c.Label.Name : string.Empty)
									  .ThenBy(c => c.Name)
									  .ToList();
		}

		protected override object PresentIdentifier(Category category, Parameters parameters)
		{
			return category.Id;
		}

		protected override bool SkipElementBasedOnIdentifierData(List<ClosedTicket> tickets, Category category)
		{
			// A deleted category with no matching tickets is dropped, and one with tickets is
			// kept.
			return category.Deleted && tickets.Any() == false;
		}

		#endregion
	}
}
