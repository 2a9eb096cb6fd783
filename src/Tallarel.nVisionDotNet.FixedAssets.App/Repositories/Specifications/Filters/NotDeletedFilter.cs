using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Returning all not deleted assets (not in a trash)
/// </summary>
public readonly struct NotDeletedFilter : IFilter<FixedAsset>
{
    /// <summary>
    /// Only assets whose Deleted flag is false pass. This hides trashed assets from lists that
    /// apply this filter.
    /// </summary>
    public Expression<Func<FixedAsset, bool>> Filter => x => x.Deleted == false;
}
