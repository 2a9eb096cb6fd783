/*
 * Holds the paging values bound from a collection request, with subclasses adding a typed filter
 * and then a typed ordering.
 */
namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetCollectionQueryParams
    {
        public GetCollectionQueryParams()
        {
            Offset = 0;
            // These defaults apply when the request supplies no paging values: start at 0 and take
            // 10.
            Limit = 10;
        }

        public int Offset { get; set; }
        public int? Limit { get; set; }
    }

    public class GetCollectionQueryParams<TSpecification> : GetCollectionQueryParams
    {        
        public virtual TSpecification Filter { get; set; }
    }

    public class GetCollectionQueryParams<TSpecification, TOrdering> : GetCollectionQueryParams<TSpecification>
    {
        public virtual TOrdering Order { get; set; }
    }    
}
