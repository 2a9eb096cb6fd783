/*
 * Converts the optional id, status and category arrays into article filters. Only arrays that are
 * not null produce a filter, so an unset criterion doesn't restrict the result. The repository
 * combines the yielded filters with AND.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase
{
    public class ArticleSpecification : ISpecification<Article>
    {
        public System.Guid[] CategoryId { get; set; }
        public System.Guid[] Id { get; set; }
        public ArticleStatus[] Status { get; set; }

        public IEnumerable<IFilter<Article>> AsEnumerableFilters()
        {
            if (Id != null)
            {
                yield return new IdFilter(Id);
            }

            if (Status != null)
            {
                yield return new StatusFilter(Status);
            }

            if (CategoryId != null)
            {
                yield return new CategoryFilter(CategoryId);
            }
        }
    }
}
