/*
 * Builds an Article filter from a title string, testing each token only against the title, whereas
 * ArticleSearchPhraseFilter also tests content.
 */
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.Articles
{
    public class ArticleTitleFilter : IFilter<Article>
    {
        private readonly string _title;

        public ArticleTitleFilter(string title)
        {
            _title = title;
        }

        /// <summary>
        /// Each read of Filter rebuilds the tree, passing one title expression per token to
        /// AndExpressionsAggregator.
        /// </summary>
        public Expression<System.Func<Article, bool>> Filter => new AndExpressionsAggregator<Article>(SearchExpressionFactoryHelper.GetTokens(_title).Select(p => ArticleSearchExpressionFactory.GetTitleExpression(p)).ToList()).Aggregate();
    }
}
