/*
 * Abstracts a search store: index and delete documents of a class type, run paged searches, and
 * check or delete the index.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Search
{
    public interface ISearchContext
    {
        void Index<T>(T obj) where T : class;
        void Delete<T>(string id) where T : class;
        IEnumerable<T> Search<T>(SearchQuery<T> query, int from, int size) where T : class;
        bool IndexExists();
        bool DeleteIndex();
    }
}
