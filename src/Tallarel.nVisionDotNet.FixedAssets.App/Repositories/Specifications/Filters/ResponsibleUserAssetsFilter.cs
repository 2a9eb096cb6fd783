/*
 * Builds a predicate that keeps fixed assets whose responsible user id equals the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by responsible user
/// </summary>
public readonly struct ResponsibleUserAssetsFilter : IFilter<FixedAsset>
{
    private readonly int _responsibleUserId;

    public ResponsibleUserAssetsFilter(int responsibleUserId)
    {
        _responsibleUserId = responsibleUserId;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Copied to a local because a lambda inside a struct cannot use instance members; for
            // id 5 the expression becomes ResponsibleUserId == 5.
            var responsibleUserId = _responsibleUserId;
            return asset => asset.ResponsibleUserId == responsibleUserId;
        }
    }
}
