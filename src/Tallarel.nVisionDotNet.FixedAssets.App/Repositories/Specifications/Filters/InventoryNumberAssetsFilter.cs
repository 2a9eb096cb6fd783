/*
 * Builds a case-insensitive substring match on a fixed asset's inventory number.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by inventory number
/// </summary>
public readonly struct InventoryNumberAssetsFilter : IFilter<FixedAsset>
{
    private readonly string _phrase;

    public InventoryNumberAssetsFilter(string phrase)
    {
        _phrase = phrase;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Lowered once, when the expression is built; a null phrase throws here. The local
            // also lets the struct's lambda capture the phrase.
            var phrase = _phrase.ToLower();
            // Null or empty inventory numbers never match; otherwise "ab" matches "XAB-12" because
            // both sides are lowered.
            return x => string.IsNullOrEmpty(x.InventoryNumber)
                ? false
                : x.InventoryNumber.ToLower().Contains(phrase);
        }
    }
}
