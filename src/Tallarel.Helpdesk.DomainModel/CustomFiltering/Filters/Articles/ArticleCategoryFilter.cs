/*
 * Article filter on a category, reported as the Article subject with the Category sub-type. The
 * public constructor sets only the Category reference and does not assign CategoryId.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles
{
    public class ArticleCategoryFilter : Filter, ICategoryFilter
    {
        public Guid CategoryId { get; private set; }
        public virtual Category Category { get; private set; }
        public override FilterType FilterType => new FilterType(ArticleFilterType.Category);

        public ArticleCategoryFilter(Category category)
        {
            Category = category;
        }

        protected ArticleCategoryFilter()
        {
        }
    }
}
