/*
 * Supplies the default ordering for fixed assets, which is by Id ascending through
 * IdFixedAssetOrder.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Ordering;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;

using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets
{
	public class FixedAssetOrdering : IOrdering<FixedAsset>
	{
		public IOrder<FixedAsset> AsOrder()
		{
			return new IdFixedAssetOrder();
		}
	}
}
