/*
 * Turns one search token into a predicate on an article's Content or Title. Plain tokens use a
 * PostgreSQL full-text prefix match through the Npgsql EF functions. Tokens with special
 * characters fall back to a SQL LIKE pattern.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.Articles;
using Npgsql;

namespace Tallarel.Helpdesk.Search.Filters.Articles
{
  public static class ArticleSearchExpressionFactory
  {
    public static Expression<Func<Article, bool>> GetContentExpression(string p)
    {
      // Tokens flagged by ContainsSpecialCharacters skip full-text search and take the LIKE branch
      // below.
      if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
      {
        // plainto_tsquery with the 'simple' configuration parses the normalised token. The result
        // is cast to text and ":*" is appended before reparsing, which makes it a prefix query;
        // for example, 'foo' becomes 'foo':* and also matches "foobar". The NumNode > 0 term
        // requires the query to have at least one node.
        return t =>
            NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 &&
            NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText(t.Content)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
      }

      {
        // Quotation marks are removed before the LIKE pattern is built. Both the column and the
        // pattern pass through NormalizeText, so both sides are compared in the same normalised
        // form.
        var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));

        return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.Content), RdbmsDataContext.NormalizeText(queryString));
      }
    }

    /// <summary>
    /// Uses the same two branches as GetContentExpression, but matches against Title instead of
    /// Content.
    /// </summary>
    public static Expression<Func<Article, bool>> GetTitleExpression(string p)
    {
      if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
      {
        return t =>
            NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 &&
            NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple", RdbmsDataContext.NormalizeText(t.Title)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
      }

      {
        var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));

        return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.Title), RdbmsDataContext.NormalizeText(queryString));
      }
    }
  }
}
