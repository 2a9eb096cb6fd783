/*
 * Builds a predicate that keeps fixed asset types whose folder id equals the given one.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Returning fixed asset types by folder id
/// </summary>
public readonly struct FolderIdAssetTypesFilter : IFilter<FixedAssetType>
{
    private readonly int _folderId;

    public FolderIdAssetTypesFilter(int folderId)
    {
        _folderId = folderId;
    }

    public Expression<Func<FixedAssetType, bool>> Filter
    {
        get
        {
            // A lambda inside a struct cannot use instance members, so the field is copied to a
            // local; for folder 7 the expression becomes FolderId == 7.
            var folderId = _folderId;
            return asset => asset.FolderId == folderId;
        }
    }
}
