/*
 * Orders articles by title, ascending unless false is passed; ArticleOrdering falls back to it
 * when no direction is chosen.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.KnowledgeBase.Ordering
{
    public class TitleOrder: AOrder<Article, string>
    {
        public TitleOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Article, string>> OrderFunc
        {
            get { return article => article.Title; }
        }
    }
}
