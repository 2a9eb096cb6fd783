/*
 * Base for offset-based queries: Limit starts at 10 and Offset at 0, and Limit may be set to null.
 */
using MediatR;

namespace Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

public abstract record PageQueryV2<T>: IQuery<PageResultV2<T>>
{
    protected PageQueryV2()
    {
        Limit = 10;
    }

    public int? Limit { get; set; }
    public int Offset { get; set; }
}
