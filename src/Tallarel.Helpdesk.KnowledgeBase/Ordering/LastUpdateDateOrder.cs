/*
 * Orders articles by their last update date, ascending unless false is passed; the repository uses
 * it as the default order for filtered reads.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.KnowledgeBase.Ordering
{
    public class LastUpdateDateOrder: AOrder<Article, DateTime>
    {
        public LastUpdateDateOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Article, DateTime>> OrderFunc
        {
            get { return article => article.LastUpdateDate; }
        }
    }
}
