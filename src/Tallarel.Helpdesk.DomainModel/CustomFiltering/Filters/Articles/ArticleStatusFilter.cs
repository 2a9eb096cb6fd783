/*
 * A saved filter that narrows articles to one ArticleStatus and reports itself as the Status kind
 * of article filter through FilterType.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles
{
    public class ArticleStatusFilter : Filter
    {
        public ArticleStatusFilter(ArticleStatus status)
        {
            ArticleStatus = status;
        }

        protected ArticleStatusFilter()
        {
        }

        public ArticleStatus ArticleStatus { get; private set; }

        /// <summary>
        /// A new FilterType is built on each read.
        /// </summary>
        public override FilterType FilterType => new FilterType(ArticleFilterType.Status);
    }
}
