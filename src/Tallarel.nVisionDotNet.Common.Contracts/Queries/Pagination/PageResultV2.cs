/*
 * Offset-based result holding items, a total count, an offset and an optional limit. One
 * constructor takes every value from the caller. The other treats the given items as the whole
 * set. TransformResults maps the items and keeps the paging values.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

public class PageResultV2<T>
{
    public PageResultV2(IReadOnlyCollection<T> results, long total, int offset, int? limit)
    {
        Items = results;
        Total = total;
        Offset = offset;
        Limit = limit;
    }

    /// <summary>
    /// With 7 items this yields Total 7, Offset 0 and Limit null.
    /// </summary>
    public PageResultV2(IReadOnlyCollection<T> results)
    {
        Items = results;
        Total = results.Count;
        Offset = 0;
        Limit = null;
    }

    [Required]
    public IReadOnlyCollection<T> Items { get; }

    public int? Limit { get; set; }

    [Required]
    public int Offset { get; set; }

    [Required]
    public long Total { get; set; }

    public PageResultV2<TDto> TransformResults<TDto>(Func<T, TDto> dtoTranslator)
    {
        // Materialized eagerly, so the translator runs once per item now rather than on each
        // enumeration.
        var newItems = Items.Select(dtoTranslator).ToArray();
        return new PageResultV2<TDto>(newItems, Total, Offset, Limit);
    }
}
