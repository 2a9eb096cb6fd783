/*
 * Page-numbered result holding one page of items with counts. The constructor derives TotalPages,
 * and TransformResults maps the items to another type while keeping the paging numbers.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

public class PageResult<T>
{
    public PageResult(int pageNumber, int pageSize, int totalCount, IReadOnlyCollection<T> items)
    {
        PageNumber = pageNumber;
        PageSize = pageSize;
        TotalCount = totalCount;
        // Rounds up: 25 items at a page size of 10 gives 2.5, so 3 pages, and 0 items gives 0
        // pages.
        TotalPages = (int)Math.Ceiling(totalCount / (double)pageSize);
        Items = items;
    }

    [Required]
    public IReadOnlyCollection<T> Items { get; }

    public int PageNumber { get; private init; }

    public int PageSize { get; private init; }

    public int TotalCount { get; private init; }

    public int TotalPages { get; }

    public PageResult<TDto> TransformResults<TDto>(Func<T, TDto> dtoTranslator)
    {
        // ToArray runs the translator eagerly, once per item, before the new result is built.
        var newItems = Items.Select(dtoTranslator).ToArray();
        return new PageResult<TDto>(PageNumber, PageSize, TotalCount, newItems);
    }
}
