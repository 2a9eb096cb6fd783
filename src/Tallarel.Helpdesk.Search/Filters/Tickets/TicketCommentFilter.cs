/*
 * Turns free-text comment search into a ticket predicate that Entity Framework can translate for
 * PostgreSQL. The Filter getter splits the text into tokens and builds one comment-event predicate
 * per token through TicketCommentFilterExpressionFactory. It stacks those predicates on the
 * comment-added events and matches non-deleted tickets whose id appears among the remaining
 * events.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Npgsql;

namespace Tallarel.Helpdesk.Search.Filters.Tickets
{
	public class TicketCommentFilter : IFilter<Ticket>
	{
		/// <summary>
		/// When false, only comments whose IsInternal is explicitly false are searched, so comments
		/// with a null IsInternal are dropped along with internal ones.
		/// </summary>
		public bool IncludeInternalComments { get; set; }

		private readonly string _comment;
		private readonly ITicketContext _ticketContext;


		public TicketCommentFilter(string comment, ITicketContext ticketContext)
		{
			_comment = comment;
			_ticketContext = ticketContext;
		}


		public Expression<Func<Ticket, bool>> Filter
		{
			get
			{
				IEnumerable<Expression<Func<TicketCommentAddedEvent, bool>>> expressions =
					SearchExpressionFactoryHelper.GetTokens(_comment).Select(
						p => TicketCommentFilterExpressionFactory.GetCommentExpression(p));
				
				IQueryable<TicketCommentAddedEvent> q = _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>().AsQueryable();

				if (!IncludeInternalComments)
				{
					q = q.Where(e => e.IsInternal.HasValue && !e.IsInternal.Value);
				}

				// Chaining one Where per token means a single comment must satisfy every token;
				// tokens spread over different comments of the same ticket do not match.
				IQueryable<TicketCommentAddedEvent> comments = expressions.Aggregate(
					q,
					(current, filter) => current.Where(filter));
				

				IQueryable<Guid> ticketsWithCommentsIds = comments.Select(t => t.Ticket.Id).Distinct();

				// The id subquery stays an IQueryable, so it is embedded in the returned
				// expression and runs inside the outer ticket query.
				return t => ticketsWithCommentsIds.Any(id => id == t.Id) && !t.Deleted;
			}
		}
	}


	public static class TicketCommentFilterExpressionFactory
	{
		public static Expression<Func<TicketCommentAddedEvent, bool>> GetCommentExpression(string p)
		{
			// Plain tokens use prefix full-text search: ":*" is appended to the plainto_tsquery
			// text so each lexeme matches as a prefix, and the numnode check rejects tokens that
			// reduce to an empty query.
			if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p)) //if not special -> plaintotsquery
			{
				return
					t => NpgsqlTextFunctions.NumNode(
						     NpgsqlTextFunctions.AsTsQuery(
							     NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0
					     && NpgsqlTextFunctions.Match(
						     NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText(t.ContentSearchPhrases)),
						     NpgsqlTextFunctions.AsTsQuery(
							     NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
			}
			else
			{
				// Tokens with special characters skip full-text search and use a LIKE pattern
				// built after quotation marks are removed.
				string queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
				return
					t =>
					DbFunctions.Like(
						RdbmsDataContext.NormalizeText(t.ContentSearchPhrases),
						RdbmsDataContext.NormalizeText(queryString));
			}
		}
	}
}
