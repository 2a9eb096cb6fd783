using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.Daily
{
	public class DailyStatsService : AWithDateRangeStatsService<IEnumerable<DailyStatsModel>>, IDailyStatsService
	{
		private readonly IOriginContext _originContext;

		public DailyStatsService(ITicketRepositoryWithDeleted ticketRepository, IOriginContext originContext)
			: base(ticketRepository)
		{
			_originContext = originContext;
		}

		/// <summary>
		/// Staff only, as the other range statistics. One row per day from the first ticket (or
		/// from) to today (or to): the tickets created that day, and every ticket existing at the
		/// day's end split by whether it was closed or deleted by then.
		/// </summary>
		public override IEnumerable<DailyStatsModel> Get(DateTime from, DateTime to)
		{
			var userRole = _originContext.CurrentUser().UserRoleHd;
			Require.IsTrue<ForbiddenException>(
				userRole == UserRoleHd.Admin || userRole == UserRoleHd.Agent,
				() => new ForbiddenException("Staff roleHd required"));

			var tickets = TicketRepository.GetAllWithDeleted()
				.Where(t => t.CreationDate < to)
				.Select(t => new
				{
					t.CreationDate,
					Finished = t.Deleted || t.Status == TicketStatus.Closed ? (DateTime?)(t.FinishDate ?? t.LastUpdateDate) : null
				})
				.ToList();
			if (!tickets.Any())
			{
				return Enumerable.Empty<DailyStatsModel>();
			}

			var first = new[] { from.Date, tickets.Min(t => t.CreationDate).Date }.Max();
			var last = new[] { to.Date, DateTime.UtcNow.Date }.Min();
			var days = new List<DailyStatsModel>();
			for (var day = first; day <= last; day = day.AddDays(1))
			{
				var end = day.AddDays(1);
				var existing = tickets.Where(t => t.CreationDate < end).ToList();
				var closedOrDeleted = existing.Count(t => t.Finished < end);
				days.Add(new DailyStatsModel
				{
					Date = day,
					Created = existing.Count(t => t.CreationDate >= day),
					ClosedOrDeleted = closedOrDeleted,
					AllNotClosedAndNotDeleted = existing.Count - closedOrDeleted
				});
			}

			return days;
		}
	}
}
