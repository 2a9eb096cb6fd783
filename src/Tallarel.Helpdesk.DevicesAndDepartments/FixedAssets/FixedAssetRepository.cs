/*
 * Reads fixed assets from the device context, always leaving out soft-deleted ones, and lets
 * callers narrow the set with filters and sort it with an order. Filter objects are reduced to
 * their expressions and chained as successive Where clauses onto the non-deleted query. The result
 * is then sorted by the supplied order, or by Id.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Ordering;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets
{
	public class FixedAssetRepository : IFixedAssetRepository
	{
		private readonly IDeviceContext _context;
		public FixedAssetRepository(IDeviceContext context)
		{
			this._context = context;
		}

		public FixedAsset Get(int pKey)
		{
			var asset = _context.FixedAssets.Find(pKey);
			// Soft-deleted assets are reported as missing, the same as an unknown key.
			if (asset == null || asset.Deleted)
				throw new NotFoundException<FixedAsset>();

			return asset;
		}

		public IQueryable<FixedAsset> GetAll()
		{
			return _context.FixedAssets
				.Where(x => !x.Deleted)
				.OrderBy(x => x.Id);
		}

		public IOrderedQueryable<FixedAsset> Get(IEnumerable<IFilter<FixedAsset>> filters)
		{
			// Without an explicit order the result is sorted by Id ascending.
			return Get(filters, new IdFixedAssetOrder());
		}

		public IQueryable<FixedAsset> Get(IEnumerable<System.Linq.Expressions.Expression<System.Func<FixedAsset, bool>>> filters)
		{
			var query = _context.FixedAssets.Where(x => !x.Deleted);
			// Each filter adds another Where, so filters combine with AND. An empty list leaves
			// only the Deleted check.
			query = filters.Aggregate(query, (current, filter) => current.Where(filter));

			return query;
		}

		public IOrderedQueryable<FixedAsset> Get(IEnumerable<IFilter<FixedAsset>> filters, IOrder<FixedAsset> order)
		{
			var query = Get(filters
				.Select(f => f.Filter));
			// Sorting comes last so it applies to the fully filtered query.
			return order.Order(query);
		}
	}
}
