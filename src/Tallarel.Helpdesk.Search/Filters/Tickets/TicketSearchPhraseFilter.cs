/*
 * Turns a quick-search phrase into a ticket predicate. Each token becomes a subquery of ticket ids
 * found by subject and description, text custom fields, and ticket assets when inventory is
 * active. The per-token predicates are combined through AndExpressionsAggregator. Tokens that
 * parse as integers are also collected as display ids, which are OR-combined with the text
 * predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.Tickets
{
	public class TicketSearchPhraseFilter : IFilter<Ticket>
	{
		private readonly string _phrase;
		private readonly bool _inventoryActive;
		private readonly ITicketContext _ticketContext;

		public TicketSearchPhraseFilter(string phrase, bool inventoryActive, ITicketContext ticketContext)
		{
			_phrase = phrase;
			_inventoryActive = inventoryActive;
			_ticketContext = ticketContext;
		}


		public Expression<Func<Ticket, bool>> Filter
		{
			get
			{
				// The token projection below fills this list as a side effect, and the ToList call
				// forces that projection to run, so the list is complete before displayIds.Any()
				// is checked.
				List<int> displayIds = new List<int>();
				Expression<Func<Ticket, bool>> phraseFilterWithIdCheck = new AndExpressionsAggregator<Ticket>(
						SearchExpressionFactoryHelper.GetTokens(_phrase).Select<string, Expression<Func<Ticket, bool>>>(
							p =>
							{
								if (int.TryParse(p, out int idInteger))
								{
									displayIds.Add(idInteger);
								}

								Expression<Func<Ticket, bool>> subjectExpression =
									TitleSearchExpressionFactory.GetSubjectAndDescriptionExpression(p);
								Expression<Func<TicketCustomField, bool>> ticketCustomFieldsExpression =
									TitleSearchExpressionFactory.GetDirectCustomTextFieldExpression(p);
								IQueryable<Guid> fieldsIds =
									_ticketContext.TicketCustomFields.Where(ticketCustomFieldsExpression).Select(
										x => x.Ticket.Id).Distinct();
								IQueryable<Guid> subjectsIds = _ticketContext.Tickets.Where(subjectExpression).Select(x => x.Id);
								// Union merges the id sets and removes duplicates, so a ticket
								// found by both subject and custom field appears only once.
								IQueryable<Guid> query = fieldsIds.Union(subjectsIds);
								if (_inventoryActive)
								{
									Expression<Func<TicketAsset, bool>> ticketAssetsExpression =
										TitleSearchExpressionFactory.GetTicketAssetsExpression(p);
									IQueryable<Guid> assetsIds =
										_ticketContext.TicketAssets.Where(ticketAssetsExpression).Select(x => x.TicketId);
									query = query.Union(assetsIds);
								}

								return t => query.Contains(t.Id);

							}).ToList()).Aggregate();

				if (displayIds.Any())
				{
					// For the phrase "printer 42", a ticket with DisplayId 42 also qualifies
					// through this branch, even if its text does not match both tokens.
					Expression<Func<Ticket, bool>> idExpression = t => displayIds.Contains(t.DisplayId);
					return new OrExpressionsAggregator<Ticket>(new[] { phraseFilterWithIdCheck, idExpression }).Aggregate();
				}

				return phraseFilterWithIdCheck;
			}
		}
	}
}
