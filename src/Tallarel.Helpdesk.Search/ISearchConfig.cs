/*
 * Supplies the search endpoint and default index name as read-only settings.
 */
namespace Tallarel.Helpdesk.Search
{
    public interface ISearchConfig
    {
        string ElasticSearchEndpoint { get; }
        string DefaultSearchIndex { get; }
    }
}
