namespace Tallarel.Helpdesk.RestModels.Search
{
    /// <summary>
    /// Search object model. If searching within a filtered collection, the response will return the items which satisfy both the specified filter and the search criteria.
    /// </summary>
    /// <typeparam name="TFilter"></typeparam>
    public class SearchModel<TFilter> : BaseSearchModel
    {
        /// <summary>
        /// Rest filter
        /// </summary>
        public TFilter Filter { get; set; }
    }
}
