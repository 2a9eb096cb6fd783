/*
 * Base record for queries returning a PageResult. The page number defaults to 1 and the size to 10
 * unless set at initialization.
 */
using MediatR;

namespace Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

public abstract record PageQuery<T>: IQuery<PageResult<T>>, IPageQuery
{
    protected PageQuery()
    {
        PageNumber = 1;
        PageSize = 10;
    }

    public int PageNumber { get; init; }

    public int PageSize { get; init; }
}
