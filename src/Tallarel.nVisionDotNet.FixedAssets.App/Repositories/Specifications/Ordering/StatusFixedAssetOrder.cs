/*
 * Sorts fixed asset queries by status order and breaks ties by name, with both keys in the same
 * direction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering;

public readonly struct StatusFixedAssetOrder : IOrder<FixedAsset>
{
	public StatusFixedAssetOrder(bool asc = true)
	{
		_asc = asc;
	}

	public IOrderedQueryable<FixedAsset> ToOrderExpression(IQueryable<FixedAsset> list)
	{
		// A default struct value has _asc false, so default(StatusFixedAssetOrder) sorts
		// descending, unlike new StatusFixedAssetOrder().
		if(_asc)
			return list.OrderBy(t => t.Status.Order).ThenBy(t => t.Name);

		return list.OrderByDescending(t => t.Status.Order).ThenByDescending(t => t.Name);
	}

	private readonly bool _asc;
}
