/*
 * Maps three direction flags to one custom field sort, testing Name, then Author, then LastUpdate,
 * and returning on the first that is not None.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFields
{
    public class CustomFieldOrdering : IOrdering<CustomField>
    {
        public OrderDirection Author { get; set; }
        public OrderDirection LastUpdate { get; set; }
        public OrderDirection Name { get; set; }

        public IOrder<CustomField> AsOrder()
        {
            if (Name != OrderDirection.None)
                return new NameOrder(Name == OrderDirection.Asc);
            // Reached only when Name is None; for example, Author Asc with LastUpdate Desc yields
            // AuthorOrder(true).
            if (Author != OrderDirection.None)
                return new AuthorOrder(Author == OrderDirection.Asc);
            if (LastUpdate != OrderDirection.None)
                return new LastUpdateOrder(LastUpdate == OrderDirection.Asc);

            // Reached only when every flag is None, so the result is a name sort, descending.
            return new NameOrder(Name == OrderDirection.Asc);
        }
    }
}
