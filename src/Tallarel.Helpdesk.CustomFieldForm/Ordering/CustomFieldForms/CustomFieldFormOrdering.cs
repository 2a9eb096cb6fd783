/*
 * Chooses one sort for custom field forms from three direction flags; they are checked in the
 * fixed priority Name, Author, LastUpdate, and the first that is not None wins while the rest are
 * ignored.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms
{
    public class CustomFieldFormOrdering : IOrdering<Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm>
    {
        public OrderDirection Author { get; set; }
        public OrderDirection LastUpdate { get; set; }
        public OrderDirection Name { get; set; }

        public IOrder<Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm> AsOrder()
        {
            // Example: Name None, Author Desc and LastUpdate Asc give AuthorOrder(false), and
            // LastUpdate is dropped.
            if (Name != OrderDirection.None)
                return new NameOrder(Name == OrderDirection.Asc);
            if (Author != OrderDirection.None)
                return new AuthorOrder(Author == OrderDirection.Asc);
            if (LastUpdate != OrderDirection.None)
                return new LastUpdateOrder(LastUpdate == OrderDirection.Asc);

            // With all flags None, Name is None here, so this sorts by name descending.
            return new NameOrder(Name == OrderDirection.Asc);
        }
    }
}
