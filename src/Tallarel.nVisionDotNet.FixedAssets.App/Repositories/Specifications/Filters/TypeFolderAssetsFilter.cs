/*
 * Builds a predicate that keeps fixed assets whose type lies in the given folder.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by folder
/// </summary>
public readonly struct TypeFolderAssetsFilter : IFilter<FixedAsset>
{
    private readonly int _folderId;

    public TypeFolderAssetsFilter(int folderId)
    {
        _folderId = folderId;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Copied to a local because a lambda inside a struct cannot use the struct's fields.
            var folderId = _folderId;
            // Compares through the Type navigation, so the test is on the folder of the asset's
            // type, not on a field of the asset.
            return asset => asset.Type.FolderId == folderId;
        }
    }
}
