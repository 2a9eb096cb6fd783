/*
 * Converts an offset-based result into a page-numbered one, taking page number and size from the
 * caller and narrowing Total from long to int.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

public static class PageResultExtensions
{
    public static PageResult<TDto> ToV1<TDto>(this PageResultV2<TDto> result, int pageNumber, int pageSize)
    {
        return new PageResult<TDto>(pageNumber, pageSize, (int)result.Total, result.Items);
    }
}
