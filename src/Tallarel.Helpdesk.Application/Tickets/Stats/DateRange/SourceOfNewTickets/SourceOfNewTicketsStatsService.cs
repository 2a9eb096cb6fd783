/*
 * Works out what share of the tickets created within a time span came by mail and what share came
 * some other way, for staff users only. Tickets are read with deleted ones included and grouped by
 * their source. The mail count is then set against the total.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Repository;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using static Tallarel.HelpDesk.Domain.OriginContextExtensions;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.SourceOfNewTickets
{
	public class SourceOfNewTicketsStatServiceModel
	{
		[System.ComponentModel.DataAnnotations.Required]
		public double Mail { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public double Web { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public int WebCount { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public int MailCount { get; set; }
	}

	public class SourceOfNewTicketsStatsService : AWithDateRangeStatsService<SourceOfNewTicketsStatServiceModel>, ISourceOfNewTicketsStatsService
	{
		/// <summary>
		/// Supplies the current user, whose helpdesk role gates access.
		/// </summary>
		private readonly IOriginContext _originContext;

		public SourceOfNewTicketsStatsService(
			ITicketRepositoryWithDeleted ticketRepository,
			IOriginContext originContext)
			: base(ticketRepository)
		{
			_originContext = originContext;
		}

		/// <summary>
		/// Only Admin and Agent roles may read this. Both bounds are exclusive. The result is null
		/// when no ticket falls in the range, which also keeps the division below away from a zero
		/// total.
		/// </summary>
		public override SourceOfNewTicketsStatServiceModel Get(DateTime from, DateTime to)
		{
			var userRole = _originContext.CurrentUser().UserRoleHd;
			Require.IsTrue<ForbiddenException>(
				userRole == UserRoleHd.Admin || userRole == UserRoleHd.Agent,
				() => new ForbiddenException("Staff roleHd required"));

			// This is a deferred query, so Any and the later GroupBy each run it against the
			// repository.
			var tickets = TicketRepository.GetAllWithDeleted()
				.Where(t => t.CreationDate > from && t.CreationDate < to);
			if (!tickets.Any())
			{
				return null;
			}

			// The per-source counts are materialised with ToList, so the Sum and the lookups below
			// work on the small grouped list.
			var countsBySource = tickets.GroupBy(g => g.Source)
				.Select(x => new {x.Key, Count = x.Count()}).ToList();

			var total = countsBySource.Sum(x => x.Count);

			// Only the Mail group is looked up, and every other source counts toward Web. For
			// example, 3 mail tickets out of 12 give Mail 25, Web 75, MailCount 3 and WebCount 9.
			var mailCount = countsBySource.Any(s => s.Key == TicketSource.Mail) ? countsBySource.First(s => s.Key == TicketSource.Mail).Count : 0;

			return new SourceOfNewTicketsStatServiceModel
			{
				Web = 100 - ((((double) mailCount)/total)*100),
				Mail = ((((double) mailCount)/total)*100),
				MailCount = mailCount,
				WebCount = total - mailCount,
			};
		}
	}
}
