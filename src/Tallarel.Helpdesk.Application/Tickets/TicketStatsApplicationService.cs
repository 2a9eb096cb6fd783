/*
 * Builds helpdesk ticket statistics for each requested stats type and returns them in one
 * dictionary keyed by the type's camel-case name. GetStats dispatches each type to a helper. Every
 * helper reads tickets through the ticket repository, filtered by the caller's filters. The email
 * stamp repository is used only for the source-of-new-tickets figures. The current user context
 * supplies the id for the assigned-to-me count and the admin role check that gates four of the
 * types.
 */
using System;
using System.Linq;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Filters;
using Tallarel.Helpdesk.Email.Persistence;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering;

namespace Tallarel.Helpdesk.Application.Tickets
{
	using System.Collections.Generic;
	using global::Tallarel.Helpdesk.DomainModel.Tickets;
	using global::Tallarel.Helpdesk.Tickets;

	public class TicketStatsApplicationService : ITicketStatsApplicationService
	{
		private readonly ITicketRepository _ticketRepository;
		/// <summary>
		/// Used only to count email stamps for tickets in the source-of-new-tickets stats.
		/// </summary>
		private readonly IEmailStampRepository _emailStampRepository;
		private readonly ICurrentUserContext _currentUserContext;

		public TicketStatsApplicationService(
			ITicketRepository ticketRepository,
			IEmailStampRepository emailStampRepository,
			ICurrentUserContext currentUserContext)
		{
			_ticketRepository = ticketRepository;
			_emailStampRepository = emailStampRepository;
			_currentUserContext = currentUserContext;
		}


        /// <summary>
        /// Count all tickets by group of Key
        /// e.g. statuses... 
        /// Key: New, value: 2
        /// Key: Opened, value: 1 ...
        /// </summary>
        /// <returns>Stats in the form of a dictionary with the stats type name as a key and its result as value</returns>
        public IDictionary<string, object> GetStats(
			IEnumerable<IFilter<Ticket>> filters, 
			DateTime? from, 
			DateTime? to, 
			IEnumerable<StatsType> statsTypes)
		{
			var result = new Dictionary<string, object>();

			// A stats type listed twice makes Dictionary.Add throw, so each type must appear at
			// most once.
			foreach (var statsType in statsTypes)
			{
				switch (statsType)
				{
					case StatsType.Statuses:
						result.Add(StatsType.Statuses.ToCamelCaseString(), GlobalCountOfGroups(filters, t => t.Status));
						break;
					case StatsType.Categories:
						result.Add(StatsType.Categories.ToCamelCaseString(), GlobalCountOfGroups(filters, t => t.Category.Id));
						break;
					case StatsType.Priorities:
						result.Add(StatsType.Priorities.ToCamelCaseString(), GlobalCountOfGroups(filters, t => t.Priority.Id));
						break;
					case StatsType.AssignedToMe:
						// The caller's filters are extended with an assignee filter for the
						// current user's id, and the matching tickets are then grouped by assignee
						// id.
						result.Add(StatsType.AssignedToMe.ToCamelCaseString(), GlobalCountOfGroups(filters.Union(new[] { new AssigneeIdFilter(new[] { _currentUserContext.CurrentUser.Id }) }), t => t.Assignee.Id));
						break;
					case StatsType.Dates:
						// The admin check runs only when this type is reached, so entries added
						// before it are lost when the ForbiddenException escapes.
						Require.IsTrue<ForbiddenException>(_currentUserContext.CurrentUser.UserRole == UserRole.Admin);
						result.Add(StatsType.Dates.ToCamelCaseString(), GetTicketDates());
						break;
					case StatsType.NumberOfTickets:
						Require.IsTrue<ForbiddenException>(_currentUserContext.CurrentUser.UserRole == UserRole.Admin);
						// With no from or to, the range runs from DateTime.MinValue to
						// DateTime.MaxValue, which is wider than 100 days, so this throws. ToList
						// forces the lazy iterator here, so that error surfaces inside GetStats.
						result.Add(StatsType.NumberOfTickets.ToCamelCaseString(), GetNumberOfTickets(filters, from ?? DateTime.MinValue, to ?? DateTime.MaxValue).ToList());
						break;
					case StatsType.AverageReactionTime:
						Require.IsTrue<ForbiddenException>(_currentUserContext.CurrentUser.UserRole == UserRole.Admin);
						result.Add(StatsType.AverageReactionTime.ToCamelCaseString(), GetAverageReactionTime(filters, from ?? DateTime.MinValue, to ?? DateTime.MaxValue));
						break;
					case StatsType.SourceOfNewTickets:
						Require.IsTrue<ForbiddenException>(_currentUserContext.CurrentUser.UserRole == UserRole.Admin);
						result.Add(StatsType.SourceOfNewTickets.ToCamelCaseString(), GetSourceOfNewTicket(filters, from ?? DateTime.MinValue, to ?? DateTime.MaxValue));
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			return result;
		}

		private IEnumerable<object> GetNumberOfTickets(IEnumerable<IFilter<Ticket>> filters, DateTime from, DateTime to)
		{
			Func<int, DateTime> forDate = offset => from.AddDays(offset);
			// Yields one daily count for each day from "from" up to and including "to". For
			// example, with from = the 4th and to = the 10th, the counts are for the 4th through the 10th.
			for (var daysAgo = 0; daysAgo <= (to.Date - from.Date).Days; daysAgo++)
			{
				// Because of yield, this range check runs only when enumeration starts. A range of
				// 101 days fails on the first step, before any count is produced.
				if ((to.Date - from.Date).Days > 100)
					throw new ArgumentException("The selected date range is too wide. The maximum allowed date range for [NumberOfTickets] stats is 100 days.");

				var date = forDate(daysAgo);
				// Each day issues its own filtered query and counts tickets created in the
				// half-open interval from midnight up to the next midnight.
				yield return _ticketRepository.Get(filters)
					.Where(t => t.CreationDate >= date && t.CreationDate < date.AddDays(1))
					.Count();
			}

		}

		private object GetTicketDates()
		{
			// Returns the first ticket under CreationDateOrder(true), or null when there are no
			// tickets, which makes creationDate null.
			var firstOrDefault = _ticketRepository.Get(Enumerable.Empty<IFilter<Ticket>>(), new CreationDateOrder(true)).FirstOrDefault();
            
			var migratedEvents = _ticketRepository
				.Get(Enumerable.Empty<IFilter<Ticket>>(), new CreationDateOrder(true))
				.SelectMany(t => t.Events.OfType<TicketMigratedEvent>());
			return new
					   {
						   creationDate = (DateTime?)firstOrDefault?.CreationDate,
						   lastMigratedDate = migratedEvents.Any() ? (DateTime?)migratedEvents.Max(e => e.CreationDate) : null
					   };
		}

		private object GetAverageReactionTime(IEnumerable<IFilter<Ticket>> filters, DateTime from, DateTime to)
		{
			// Keeps tickets created strictly between from and to that have never been migrated and
			// have at least one non-internal comment from a user whose role is not User. That last
			// condition guarantees the FirstOrDefault below finds a comment.
			var result = _ticketRepository.Get(filters, new IdOrder(true)).Where(t =>
				t.CreationDate > from && t.CreationDate < to &&
				!t.Events.OfType<TicketMigratedEvent>().Any() &&
				t.Events.OfType<TicketCommentAddedEvent>().Any(c => !c.IsInternal && c.User != null && c.User.UserRole != UserRole.User))
			.Select(t => new
			{
				creationDate = t.CreationDate,
				firstPublicCommentAddedDate = t.Events.OfType<TicketCommentAddedEvent>()
							.Where(c => !c.IsInternal && c.User != null && c.User.UserRole != UserRole.User)
							.OrderBy(e => e.CreationDate)
							.FirstOrDefault().CreationDate
			});

			// For example, a ticket created at 10:00 whose first qualifying comment is at 11:30
			// gives 90 minutes, which falls in the 1 to 8 hour bucket.
			var deltaTimes = result.ToList().Select(t => t.firstPublicCommentAddedDate - t.creationDate).ToList();

			int times = deltaTimes.Count;
			if (times == 0)
			{
				// With no qualifying tickets there is nothing to average, so null is returned
				// instead of dividing by zero.
				return null;
			}

			// The first entry is the mean delay in minutes. The rest are percentages of all
			// measured tickets, bucketed by hours.
			return new List<object>
				{
					new { averageMinutes = deltaTimes.Average(t => t.TotalMinutes) },
					new { from = 0, to = 1, value = (double)deltaTimes.Count(t => t < TimeSpan.FromHours(1)) / times * 100 },
					new { from = 1, to = 8, value = (double)deltaTimes.Count(t => t >= TimeSpan.FromHours(1) && t < TimeSpan.FromHours(8)) / times * 100 },
					new { from = 8, to = 24, value = (double)deltaTimes.Count(t => t >= TimeSpan.FromHours(8) && t < TimeSpan.FromHours(24)) / times * 100 },
					new { moreThan = 24, value = (double)deltaTimes.Count(t => t > TimeSpan.FromHours(24)) / times * 100 }
				};
		}

		private object GetSourceOfNewTicket(IEnumerable<IFilter<Ticket>> filters, DateTime from, DateTime to)
		{
			var allTicketsGuids = _ticketRepository.Get(filters, new TicketOrdering().AsOrder())
				.Where(t => t.CreationDate > from && t.CreationDate < to)
				.Select(t => t.Id)
				.ToArray();
			
			// No matching tickets yields null, which also avoids dividing by zero below.
			if (!allTicketsGuids.Any())
			{
				return null;
			}
			// Counts the email stamps selected by the TicketCreatedFromEmailAndWithId filter for
			// the collected ticket ids.
			int createdManually = _emailStampRepository.Get(new[] { new TicketCreatedFromEmailAndWithId(allTicketsGuids) }).Count();
			int allTicket = allTicketsGuids.Length;
			// For example, 10 tickets with 3 stamps give ticketsCreatedFromEmail = 30 and
			// ticketsCreatedManually = 70.
			return new { ticketsCreatedManually = 100.0 - (((double)createdManually / allTicket) * 100), ticketsCreatedFromEmail = (((double) createdManually / allTicket) * 100) };
		}

		private Dictionary<string, int> GlobalCountOfGroups<TKey>(
			IEnumerable<IFilter<Ticket>> filters, 
			System.Linq.Expressions.Expression<Func<Ticket, TKey>> expr)
		{
			// Groups the filtered tickets by the given key selector and counts each group. Keys
			// are turned into strings with ToString.
			return _ticketRepository.Get(filters, new TicketOrdering().AsOrder())
				.GroupBy(expr)
				.ToDictionary(
						ticketStatsKey => ticketStatsKey.Key.ToString(), 
						ticketStatsValue => ticketStatsValue.Count());
		}
	}
}
