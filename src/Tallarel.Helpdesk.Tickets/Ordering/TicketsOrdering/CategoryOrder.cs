/*
 * Sorts tickets by category on three keys: whether the category has a label, then the label name,
 * then the category name. It implements IOrder directly because a single key expression cannot
 * express this.
 */
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class CategoryOrder : IOrder<Ticket>
    {
        public CategoryOrder(bool asc = true)
            : base()
        {
            Ascending = asc;
        }

        private bool Ascending { get; }

        public IOrderedQueryable<Ticket> Order(IQueryable<Ticket> list)
        {
            if (!Ascending)
            {
                // For descending, OrderBy on the bool puts unlabelled (false) categories first,
                // then label name and category name both descending.
                return list.OrderBy(t => t.Category.Label != null).ThenByDescending(t => t.Category.Label != null ? t.Category.Label.Name : string.Empty)
                    .ThenByDescending(t => t.Category.Name);
            }
            else
            {
                // For ascending, labelled categories come first and unlabelled ones last, then
                // label name and category name ascending.
                return
                    list.OrderByDescending(t => t.Category.Label != null)
                        .ThenBy(t => t.Category.Label != null ? t.Category.Label.Name : string.Empty)
                        .ThenBy(t => t.Category.Name);
            }
        }
    }
}
