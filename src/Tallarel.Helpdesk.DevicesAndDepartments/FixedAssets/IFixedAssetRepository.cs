/*
 * Declares the fixed-asset reading contract by combining the shared key, read-all, filter and
 * ordered-filter repository interfaces with one more Get that takes a sequence of predicate
 * expressions.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.nVision.Web.DomainCore.Repository;
using FixedAssetExpression = System.Linq.Expressions.Expression<System.Func<Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets.FixedAsset, bool>>;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets
{
	/// <summary>
	/// Reads live (not deleted) fixed assets, by key, all, or through filters and an order.
	/// </summary>
	public interface IFixedAssetRepository : IReadingRepository<int, FixedAsset>,
	                                         IReadingAllRepository<int, FixedAsset>,
	                                         IReadingWithFiltersRepository<FixedAsset>,
	                                         IReadingWithFiltersAndOrderingRepository<int, FixedAsset>
	{
		/// <summary>
		/// The filters are expression trees rather than delegates, so a query provider can
		/// translate them, and the IQueryable result lets callers add further filtering or ordering
		/// before it executes.
		/// </summary>
		IQueryable<FixedAsset> Get(IEnumerable<FixedAssetExpression> filters);
	}
}
