/*
 * Builds a predicate that keeps fixed assets whose id appears in a given array.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by ids
/// </summary>
public readonly struct IdAssetsFilter : IFilter<FixedAsset>
{
    private readonly int[] _fixedAssetIds;

    public IdAssetsFilter(int[] fixedAssetIds)
    {
        _fixedAssetIds = fixedAssetIds;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Lambdas in a struct cannot reach its fields, so the array is copied to a local; the
            // local still refers to the same array.
            var fixedAssetIds = _fixedAssetIds;
            // Zero ids match nothing, one id becomes an equality with element 0, and longer arrays
            // use Contains; a null array throws on Length here.
            return fixedAssetIds.Length switch
            {
                0 => asset => false,
                1 => asset => asset.Id == fixedAssetIds[0],
                _ => asset => fixedAssetIds.Contains(asset.Id)
            };
        }
    }
}
