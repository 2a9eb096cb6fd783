/*
 * Maps per-column sort directions for suggestions to a single order object. AsOrder checks
 * CreationDateTime, ProcessedDateTime, Requester, Status, then Application, and returns an order
 * for the first one that is not None. Only one column ever sorts the result, and the order of
 * these checks sets the priority among them.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionOrdering : IOrdering<ProductivitySuggestion>
    {
        public OrderDirection Application { get; set; }

        public OrderDirection CreationDateTime { get; set; }

        public OrderDirection ProcessedDateTime { get; set; }

        public OrderDirection Requester { get; set; }

        public OrderDirection Status { get; set; }


        public IOrder<ProductivitySuggestion> AsOrder()
        {
            // Example: with Status = Desc and Application = Asc, the result is a descending status
            // order, because Status is checked before Application.
            if (CreationDateTime != OrderDirection.None)
            {
                return new ProductivitySuggestionCreateDateTimeOrder(CreationDateTime == OrderDirection.Asc);
            }
            if (ProcessedDateTime != OrderDirection.None)
            {
                return new ProductivitySuggestionProcessedDateTimeOrder(ProcessedDateTime == OrderDirection.Asc);
            }
            if (Requester != OrderDirection.None)
            {
                return new ProductivitySuggestionRequesterOrder(Requester == OrderDirection.Asc);
            }
            if (Status != OrderDirection.None)
            {
                return new ProductivitySuggestionStatusOrder(Status == OrderDirection.Asc);
            }
            if (Application != OrderDirection.None)
            {
                return new ProductivitySuggestionApplicationOrder(Application == OrderDirection.Asc);
            }
            // When every direction is None, suggestions come back by creation time ascending.
            return new ProductivitySuggestionCreateDateTimeOrder(true);
        }
    }
}
