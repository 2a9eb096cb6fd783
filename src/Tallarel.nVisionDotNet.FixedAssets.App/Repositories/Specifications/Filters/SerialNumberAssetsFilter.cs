/*
 * Builds a case-insensitive substring match on a fixed asset's serial number.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by serial number
/// </summary>
public readonly struct SerialNumberAssetsFilter : IFilter<FixedAsset>
{
    private readonly string _phrase;

    public SerialNumberAssetsFilter(string phrase)
    {
        _phrase = phrase;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Lowered once per read of Filter; a null phrase throws. The local is what the
            // struct's lambda may capture.
            var phrase = _phrase.ToLower();
            // Null or empty serial numbers never match; "sn9" matches "SN900".
            return x => string.IsNullOrEmpty(x.SerialNumber)
                ? false
                : x.SerialNumber.ToLower().Contains(phrase);
        }
    }
}
