/*
 * Declares two operations on the search index: rebuild it and clear it.
 */
namespace Tallarel.Helpdesk.Search
{
    public interface IIndexRebuilder
    {
        void RebuildSearchIndex();

        void ClearSearchIndex();
    }
}
