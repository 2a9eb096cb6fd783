/*
 * Holds a page of search results: the Items, their From and Limit values, and a long Total.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Application.Search
{
    public class SearchResult<T> : ISearchResult<T>
    {
        public int From { get; set; }
        public IEnumerable<T> Items { get; set; }
        public int Limit { get; set; }
        public long Total { get; set; }
    }
}
