/*
 * Specification for fixed asset type folders that yields no filters; OrderBy returns the first set
 * Ordering field, Id before Name, or ascending id when Ordering is null or nothing is set. Skip
 * and Take only carry paging values.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetTypeFolders;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;

public class FixedAssetTypeFolderSpecification : ISpecification<FixedAssetTypeFolder>
{
    public FixedAssetTypeFolderOrdering? Ordering { get; init; }
    public int? Skip { get; set; }
    public int? Take { get; set; }
    
    public IEnumerable<IFilter<FixedAssetTypeFolder>> AsEnumerableFilters()
    {
        // Yields an empty sequence, so all folders are returned.
        yield break;
    }

    public IOrder<FixedAssetTypeFolder> OrderBy()
    {
        // If Id and Name are both set, Id wins and Name is ignored.
        if (Ordering?.Id.IsSet(out var idAsc) ?? false)
            return new IdFixedAssetTypeFolderOrder(idAsc);
        
        if (Ordering?.Name.IsSet(out var nameAsc) ?? false)
            return new NameFixedAssetTypeFolderOrder(nameAsc);
        
        // Default order
        return new IdFixedAssetTypeFolderOrder(true);
    }
}
