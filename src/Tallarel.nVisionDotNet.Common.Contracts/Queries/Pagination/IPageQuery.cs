/*
 * Read-only page number and page size exposed by page-style queries.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

public interface IPageQuery
{
    int PageNumber { get; }
    int PageSize { get; }
}
