/*
 * Specification for fixed asset types that filters by folder only when one is requested and sorts
 * by Id or Name, Id taking priority, with ascending id as the default. Skip and Take only carry
 * paging values.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetTypes;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;

public class FixedAssetTypeSpecification : ISpecification<FixedAssetType>
{
    public FixedAssetTypeFiltering? Filtering { get; init; }
    public FixedAssetTypeOrdering? Ordering { get; init; }
    public int? Skip { get; set; }
    public int? Take { get; set; }
    
    public IEnumerable<IFilter<FixedAssetType>> AsEnumerableFilters()
    {
        // A null Filtering or a null FolderId yields an empty sequence, so no folder restriction
        // applies; the check also guarantees Filtering and FolderId are non-null when Value is
        // read.
        if (Filtering?.FolderId != null)
            yield return new FolderIdAssetTypesFilter(Filtering.FolderId.Value);
    }

    public IOrder<FixedAssetType> OrderBy()
    {
        if (Ordering?.Id.IsSet(out var idAsc) ?? false)
            return new IdFixedAssetTypeOrder(idAsc);
        
        if (Ordering?.Name.IsSet(out var nameAsc) ?? false)
            return new NameFixedAssetTypeOrder(nameAsc);
        
        // Default order
        return new IdFixedAssetTypeOrder(true);
    }
}
