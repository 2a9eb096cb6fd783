/*
 * Builds an article filter from free text: each token of the text becomes a content-matching
 * expression, and all the token expressions are merged into one predicate.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.Articles
{
  public class ArticleContentFilter : IFilter<Article>
  {
    private readonly string _content;

    public ArticleContentFilter(string content)
    {
      _content = content;
    }

    public Expression<Func<Article, bool>> Filter
    {
      get
      {
        // The token expressions go through AndExpressionsAggregator, so all tokens are combined.
        // The expression is rebuilt each time Filter is read, and the text is split by
        // SearchExpressionFactoryHelper.GetTokens.
        return new AndExpressionsAggregator<Article>(SearchExpressionFactoryHelper.GetTokens(_content).Select(p => ArticleSearchExpressionFactory.GetContentExpression(p)).ToList()).Aggregate();
      }
    }
  }
}
