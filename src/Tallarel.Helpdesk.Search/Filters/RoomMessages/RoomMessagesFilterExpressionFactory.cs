/*
 * Turns one search token into an EF expression over the events of one room, for Npgsql to
 * translate to SQL. It uses the same full-text and LIKE paths as the private-message search.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Npgsql;

namespace Tallarel.Helpdesk.Search.Filters.RoomMessages
{
    /// <summary>
    /// Builds predicates over the message events of one room for one search token: full-text
    /// prefix matching for plain tokens, a LIKE pattern for tokens with special characters.
    /// </summary>
    public static class RoomMessagesFilterExpressionFactory
    {
        /// <summary>
        /// The roomId is captured in each expression, so the room filter is part of the generated
        /// query and not applied afterwards.
        /// </summary>
        public static Expression<Func<RoomEvent, bool>> GetContentExpression(string p, Guid roomId)
        {
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // The prefix query is built as in the private-message search, so only the token's
                // last word matches as a prefix. Events of other types never match, because only
                // MessageEvent carries Content.
                return t => t.RoomId == roomId && t is MessageEvent &&
                    NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 &&
                    NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText((t as MessageEvent).Content)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
            }

            // Quotation marks are removed before the LIKE pattern is built, and the pattern is
            // normalized like the content.
            var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
            return t => t.RoomId == roomId && t is MessageEvent &&
                DbFunctions.Like(RdbmsDataContext.NormalizeText((t as MessageEvent).Content), RdbmsDataContext.NormalizeText(queryString));
        }
    }
}
