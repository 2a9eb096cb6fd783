/*
 * Builds a ticket predicate from search text by turning each token into a description predicate
 * and combining the token predicates through AndExpressionsAggregator, so every token has to match
 * the description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.Tickets
{
	public class TicketDescriptionFilter : IFilter<Ticket>
	{
		private readonly string _subject;

		public TicketDescriptionFilter(string subject)
		{
			_subject = subject;
		}


		public Expression<Func<Ticket, bool>> Filter
		{
			get
			{
				IEnumerable<Expression<Func<Ticket, bool>>> expressions = SearchExpressionFactoryHelper.GetTokens(_subject).Select(TitleSearchExpressionFactory.GetDescriptionExpression);
				// ToList materializes the per-token predicates once before they reach the
				// aggregator.
				return new AndExpressionsAggregator<Ticket>(expressions.ToList()).Aggregate();
			}			
		}
	}
}
