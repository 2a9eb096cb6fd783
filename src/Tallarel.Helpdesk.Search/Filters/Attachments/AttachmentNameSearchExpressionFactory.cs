/*
 * Turns one search token into a predicate on an attachment's name. Tokens the helper flags as
 * having special characters lose their quotation marks and become a LIKE pattern, while all others
 * become a PostgreSQL full-text prefix query. Both sides of each comparison pass through
 * NormalizeText.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.Files;
using Npgsql;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
    public static class AttachmentNameSearchExpressionFactory
    {
        public static Expression<Func<File, bool>> GetNameExpression(string p)
        {
            if (SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));

                return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.Name), RdbmsDataContext.NormalizeText(queryString));
            }

            // The token is parsed with the simple configuration, cast to text and given ':*' so
            // each of its lexemes matches as a prefix of a word in the name; the NumNode check
            // requires that built query to have at least one node before Match is applied.
            return t => NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 && NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText(t.Name)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
        }
    }
}
