/*
 * Reports whether at least one knowledge-base article has Published status, querying the article
 * repository through a short-lived courier context whose scope closes when the using block ends.
 */
using Tallarel.Courier;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase;
using System.Linq;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public class ArticleModule : CourierModule, IArticleModule
    {
        public bool AnyPublishedArticleExist()
        {
            using (var ctx = new CourierContext())
            {
                var articleRepo = ctx.Resolve<IArticleRepository>();

                var filters = new ArticleSpecification()
                {
                    Status = new ArticleStatus[] { ArticleStatus.Published }
                };

                // Any() stops at the first match, and its result is computed before disposal ends
                // the scope.
                return articleRepo.Get(filters.AsEnumerableFilters()).Any();
            }
        }
    }
}
