/*
 * Builds a predicate that keeps fixed assets whose status id equals the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering assets by statusId
/// </summary>
public readonly struct StatusAssetsFilter : IFilter<FixedAsset>
{
    private readonly int _statusId;

    public StatusAssetsFilter(int statusId)
    {
        _statusId = statusId;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Copied to a local because a lambda inside a struct cannot use instance members, so
            // only this int is captured.
            var statusId = _statusId;
            return asset => asset.StatusId == statusId;
        }
    }
}
