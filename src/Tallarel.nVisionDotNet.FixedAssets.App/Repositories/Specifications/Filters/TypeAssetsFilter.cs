/*
 * Builds a predicate that keeps fixed assets whose type id equals the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Fltering fixed assets by type
/// </summary>
public readonly struct TypeAssetsFilter : IFilter<FixedAsset>
{
    private readonly int _typeId;

    public TypeAssetsFilter(int typeId)
    {
        _typeId = typeId;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Copied to a local because a lambda inside a struct cannot use instance members, so
            // only this int is captured.
            var typeId = _typeId;
            return asset => asset.TypeId == typeId;
        }
    }
}
