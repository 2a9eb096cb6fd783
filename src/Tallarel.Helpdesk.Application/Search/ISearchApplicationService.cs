using System.Collections.Generic;
using Tallarel.Helpdesk.Search.Models;
namespace Tallarel.Helpdesk.Application.Search
{
    /// <summary>
    /// The interface of search application service.
    /// </summary>
    public interface ISearchApplicationService
    {
        /// <summary>
        /// Execute search with provided query in the Knowledge Base and returns collecton of Articles matching the search query.
        /// The returned collection of Articles is limited according to provided limit and offset parameters.
        /// Also the collection is sorted according to how the Search Engine RELATIVELY rate how a particular Articles matches provided Search Query.
        /// </summary>
        /// <param name="query">The search query.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="limit">Limit.</param>
        IEnumerable<Article> SearchForArticles(string query, int offset, int limit);

        /// <summary>
        /// Execute search with provided query in the Knowledge Base and returns collecton of Articles matching the search query.
        /// The result may be filtered using provided filters. If filters are not provided result is not filtered.
        /// The returned collection of Articles is limited according to provided limit and offset parameters.
        /// Also the collection is sorted according to how the Search Engine RELATIVELY rate how a particular Articles matches provided Search Query.
        /// </summary>
        /// <param name="query">The search query.</param>
        /// <param name="filters">The collection of filters. Each filter has a key which defines the part of the object which should be filtered.
        /// The value defines the value.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="limit">Limit.</param>
        IEnumerable<Article> AdvancedSearchForArticles(string query, IDictionary<string, string> filters, int offset, int limit);

        /// <summary>
        /// Execute search with provided query in the Issue Tracker and returns collecton of Tickets matching the search query.
        /// The returned collection of Tickets is limited according to provided limit and offset parameters.
        /// Also the collection is sorted according to how the Search Engine RELATIVELY rate how a particular Tickets matches provided Search Query.
        /// </summary>
        /// <param name="query">The search query.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="limit">Limit.</param>
        IEnumerable<Ticket> SearchForTickets(string query, int offset, int limit);

        /// <summary>
        /// Execute search with provided query in the Issue Tracker and returns collecton of Tickets matching the search query.
        /// The result may be filtered using provided filters. If filters are not provided result is not filtered.
        /// The returned collection of Tickets is limited according to provided limit and offset parameters.
        /// Also the collection is sorted according to how the Search Engine RELATIVELY rate how a particular Articles matches provided Search Query.
        /// </summary>
        /// <param name="query">The search query.</param>
        /// <param name="filters">The collection of filters. Each filter has a key which defines the part of the object which should be filtered.
        /// The value defines the value.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="limit">Limit.</param>
        IEnumerable<Ticket> AdvancedSearchForTickets(string query, IDictionary<string,string> filters, int offset, int limit);
    }
}
