/*
 * Maps per-column sort directions for suggestion groups to a single order object. AsOrder checks
 * CreationDateTime, ProcessedDateTime, Application, then Status, and uses only the first one that
 * is not None; the others are ignored.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionGroupOrdering : IOrdering<ProductivitySuggestionGroup>
    {
        public OrderDirection Application { get; set; }

        public OrderDirection CreationDateTime { get; set; }

        public OrderDirection ProcessedDateTime { get; set; }

        public OrderDirection Requester { get; set; }

        public OrderDirection Status { get; set; }


        public IOrder<ProductivitySuggestionGroup> AsOrder()
        {
            // Example: with Application = Desc and Status = Asc, the result is a descending
            // application order, because Application is checked before Status and Desc is not Asc.
            if (CreationDateTime != OrderDirection.None)
            {
                return new ProductivitySuggestionGroupCreateDateTimeOrder(CreationDateTime == OrderDirection.Asc);
            }
            if (ProcessedDateTime != OrderDirection.None)
            {
                return new ProductivitySuggestionGroupProcessedDateTimeOrder(ProcessedDateTime == OrderDirection.Asc);
            }
            if (Application != OrderDirection.None)
            {
                return new ProductivitySuggestionGroupApplicationOrder(Application == OrderDirection.Asc);
            }
            if (Status != OrderDirection.None)
            {
                return new ProductivitySuggestionGroupStatusOrder(Status == OrderDirection.Asc);
            }
            // When every direction is None, groups are sorted by LastCreateDateTime ascending.
            return new ProductivitySuggestionGroupCreateDateTimeOrder(true);
        }
    }
}
