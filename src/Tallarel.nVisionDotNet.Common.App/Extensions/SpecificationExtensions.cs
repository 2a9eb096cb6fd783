using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class SpecificationExtensions
{
    /// <summary>
    /// Limits the specification to the page the query asks for (page numbers start at 1).
    /// </summary>
    public static TSpecification ApplyPagging<TSpecification, TEntity>(this TSpecification specification, IPageQuery query)
        where TSpecification : Repositories.ISpecification<TEntity>
        where TEntity : class, Tallarel.nVisionDotNet.Common.Domain.Aggregates.IEntity
    {
        specification.Skip = (query.PageNumber - 1) * query.PageSize;
        specification.Take = query.PageSize;
        return specification;
    }
}
