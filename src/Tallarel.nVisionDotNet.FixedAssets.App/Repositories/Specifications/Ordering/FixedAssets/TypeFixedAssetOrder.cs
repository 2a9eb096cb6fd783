/*
 * Sorts fixed assets by the name of their type's folder, then by type name, then by asset name.
 */
using System.Linq;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

/// <summary>
/// Ordering by group, then type, then name
/// </summary>
public readonly struct TypeFixedAssetOrder : IOrder<FixedAsset>
{
    private readonly bool _asc;

    public TypeFixedAssetOrder(bool asc = true)
    {
        _asc = asc;
    }

    public IOrderedQueryable<FixedAsset> ToOrderExpression(IQueryable<FixedAsset> list)
    {
        // Descending reverses all three keys, so folder names, type names and asset names all run
        // Z to A; ascending runs each A to Z.
        if (!_asc)
        {
            return list.OrderByDescending(t => t.Type.Folder.Name)
                .ThenByDescending(t => t.Type.Name)
                .ThenByDescending(t => t.Name);
        }

        return list.OrderBy(t => t.Type.Folder.Name)
            .ThenBy(t => t.Type.Name)
            .ThenBy(t => t.Name);
    }
}
