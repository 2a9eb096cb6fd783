/*
 * Builds a predicate that keeps fixed assets whose owner host id equals the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by assigned computer
/// </summary>
public readonly struct OwnerHostAssetsFilter : IFilter<FixedAsset>
{
    private readonly int _ownerHostId;

    public OwnerHostAssetsFilter(int ownerHostId)
    {
        _ownerHostId = ownerHostId;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // The field is copied to a local because a lambda inside a struct cannot use instance
            // members.
            var ownerHostId = _ownerHostId;
            return asset => asset.OwnerHostId == ownerHostId;
        }
    }
}
