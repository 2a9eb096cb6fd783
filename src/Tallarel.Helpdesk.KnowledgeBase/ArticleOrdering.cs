/*
 * Turns the two direction settings into one ordering for article queries. A set Title direction
 * wins over LastUpdateDate, and when neither is set the result is ascending title order.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase.Ordering;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase
{
    public class ArticleOrdering : IOrdering<Article>
    {
        public OrderDirection LastUpdateDate { get; set; }

        public OrderDirection Title { get; set; }
        public IOrder<Article> AsOrder()
        {
            // Only one key is ever used, so when both directions are set LastUpdateDate is
            // ignored.
            if (Title != OrderDirection.None)
            {
                return new TitleOrder(Title == OrderDirection.Asc);
            }

            if (LastUpdateDate != OrderDirection.None)
            {
                return new LastUpdateDateOrder(LastUpdateDate == OrderDirection.Asc);
            }

            return new TitleOrder();
        }
    }
}
