/*
 * Builds a case-insensitive substring match on a fixed asset's name.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by name
/// </summary>
public readonly struct NameAssetsFilter : IFilter<FixedAsset>
{
    private readonly string _phrase;

    public NameAssetsFilter(string phrase)
    {
        _phrase = phrase;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Lowered once per read of Filter; a null phrase throws. The local is what the
            // struct's lambda is allowed to capture.
            var phrase = _phrase.ToLower();
            // Assets with null or empty names never match; "desk" matches "Office Desk".
            return x => string.IsNullOrEmpty(x.Name)
                ? false
                : x.Name.ToLower().Contains(phrase);
        }
    }
}
