/*
 * Turns a search phrase into an AND of per-token predicates over a comment's ContentSearchPhrases.
 * A token without special characters uses PostgreSQL full-text prefix matching with the simple
 * configuration, and any other token falls back to a LIKE pattern. The factory builds the
 * predicate for one token, and the filter splits the phrase and combines the results.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;
using Npgsql;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class TicketCommentSearchPhraseFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly string _phrase;

        public TicketCommentSearchPhraseFilter(string phrase)
        {
            _phrase = phrase;
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            get 
            { 
                var filters = SearchExpressionFactoryHelper.GetTokens(_phrase).Select(p =>
                {
                    Expression<Func<TicketCommentAddedEvent, bool>> expr1 = ContentCommentSearchExpressionFactory.GetContentExpression(p);

                    // The OR aggregate holds a single expression here, so each token's predicate
                    // is just its content match.
                    var f = new OrExpressionsAggregator<TicketCommentAddedEvent>(new[] { expr1 });
                    return f.Aggregate();
                }).ToList();

                // All token predicates are ANDed: for the tokens a and b, a comment must match
                // both.
                return new AndExpressionsAggregator<TicketCommentAddedEvent>(filters).Aggregate();                
            }
        }
    }

    public class ContentCommentSearchExpressionFactory
    {
        public static Expression<Func<TicketCommentAddedEvent, bool>> GetContentExpression(string p)
        {
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // The normalized token goes through plainto_tsquery, is cast to text and gets ':*'
                // appended, so the token print becomes the prefix query 'print':* and matches
                // printer. NumNode > 0 makes a token whose query holds no lexemes match nothing.
                return t =>
                   NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple",
                       RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 && NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                       RdbmsDataContext.NormalizeText(t.ContentSearchPhrases)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                       "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
            }
            else
            {
                // A token with special characters skips full-text parsing: its quotation marks are
                // stripped, it becomes a LIKE pattern, and both sides are normalized before the
                // comparison.
                var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
                return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.ContentSearchPhrases), RdbmsDataContext.NormalizeText(queryString));
            }
        }
    }
}
