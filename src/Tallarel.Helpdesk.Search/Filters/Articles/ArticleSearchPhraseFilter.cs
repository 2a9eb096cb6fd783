/*
 * Builds an Article filter expression from a search phrase. SearchExpressionFactoryHelper splits
 * the phrase into tokens, and each token is tested against both content and title. The per-token
 * tests are then aggregated into a single expression.
 */
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.Articles
{
    public class ArticleSearchPhraseFilter : IFilter<Article>
    {
        private readonly string _phrase;

        public ArticleSearchPhraseFilter(string phrase)
        {
            _phrase = phrase;
        }

        /// <summary>
        /// As an expression-bodied property, this rebuilds the expression tree on every read.
        /// ToList enumerates the tokens before the list is handed to AndExpressionsAggregator.
        /// </summary>
        public Expression<System.Func<Article, bool>> Filter => new AndExpressionsAggregator<Article>(SearchExpressionFactoryHelper.GetTokens(_phrase).Select(p =>
            {
                var contentExpression = ArticleSearchExpressionFactory.GetContentExpression(p);
                var titleExpression = ArticleSearchExpressionFactory.GetTitleExpression(p);
                return new OrExpressionsAggregator<Article>(contentExpression, titleExpression).Aggregate();
            })
            .ToList()).Aggregate();
    }
}
