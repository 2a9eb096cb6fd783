/*
 * Builds a case-insensitive substring match that checks a fixed asset's name, serial number and
 * inventory number at once.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by phrase which belongs to name, serial or inventory number
/// </summary>
public readonly struct PhraseAssetsFilter : IFilter<FixedAsset>
{
    private readonly string _phrase;

    public PhraseAssetsFilter(string phrase)
    {
        _phrase = phrase;
    }

    public Expression<Func<FixedAsset, bool>> Filter
    {
        get
        {
            // Lowered once when the expression is built; a null phrase throws here.
            var phrase = _phrase.ToLower();
            // An asset matches if any one field contains the phrase; null or empty fields count as
            // no match, so "x1" finds serial "AX1" even when the name is null.
            return x => (!string.IsNullOrEmpty(x.Name) ? x.Name.ToLower().Contains(phrase) : false) ||
                        (!string.IsNullOrEmpty(x.SerialNumber) ? x.SerialNumber.ToLower().Contains(phrase) : false) ||
                        (!string.IsNullOrEmpty(x.InventoryNumber) ? x.InventoryNumber.ToLower().Contains(phrase) : false);
        }
    }
}
