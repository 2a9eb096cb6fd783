/*
 * Turns one search token into an EF expression that Npgsql translates to SQL over private
 * messages. Plain tokens use PostgreSQL full-text prefix matching, and other tokens use a LIKE
 * pattern. Both sides of every comparison pass through NormalizeText, so stored text and token are
 * compared in the same normalized form.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Npgsql;

namespace Tallarel.Helpdesk.Search.Filters.PrivateMessages
{
    /// <summary>
    /// Builds predicates over private messages for one search token: full-text prefix matching for
    /// plain tokens, a LIKE pattern for tokens with special characters, as the other search
    /// factories do.
    /// </summary>
    public static class PrivateMessagesSearchExpressionFactory
    {
        /// <summary>
        /// Only conversation messages hold content, as the partial content indexes assume.
        /// </summary>
        public static Expression<Func<PrivateMessage, bool>> GetContentExpression(string p)
        {
            // The helper decides which characters count as special; a token with none of them
            // takes the full-text path.
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // The prefix query is built in three steps: plainto_tsquery with the 'simple'
                // configuration, a cast to text, then ":*" appended and the text parsed back as a
                // tsquery. For "inv" this gives 'inv':*, which matches "invoice". For "foo ba" it
                // gives 'foo' & 'ba':*, so only the last word matches as a prefix. The numnode
                // check requires the query to keep at least one node.
                return t => t is ConversationMessage &&
                    NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 &&
                    NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText((t as ConversationMessage).Content)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
            }

            // Quotation marks are removed before the helper turns the token into a LIKE pattern.
            var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
            // A message that is not a conversation message never matches, because only that type
            // has a Content column.
            return t => t is ConversationMessage &&
                DbFunctions.Like(RdbmsDataContext.NormalizeText((t as ConversationMessage).Content), RdbmsDataContext.NormalizeText(queryString));
        }

        /// <summary>
        /// The name of a file attached to a conversation message, or of the file a transfer
        /// message announces.
        /// </summary>
        public static Expression<Func<PrivateMessage, bool>> GetFileNameExpression(string p)
        {
            // The same tokens take the full-text path as in the content search.
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // The numnode guard stands outside the OR, so a query with no nodes fails for both
                // message kinds. Attachments match when any one of their names matches.
                return t => NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 &&
                    (t is FileTransferMessage && NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText((t as FileTransferMessage).FileName)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"))
                    || t is ConversationMessage && (t as ConversationMessage).Attachments.Any(a => NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText(a.Name)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"))));
            }

            var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
            // A message of any other type matches neither branch.
            return t => t is FileTransferMessage && DbFunctions.Like(RdbmsDataContext.NormalizeText((t as FileTransferMessage).FileName), RdbmsDataContext.NormalizeText(queryString))
                || t is ConversationMessage && (t as ConversationMessage).Attachments.Any(a => DbFunctions.Like(RdbmsDataContext.NormalizeText(a.Name), RdbmsDataContext.NormalizeText(queryString)));
        }
    }
}
