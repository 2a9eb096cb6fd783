/*
 * Serves devices from the injected context as composable queries. Filter objects are unwrapped
 * into expressions, chained as successive Where clauses, and then handed to an order object. A
 * lookup by key throws when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
	public class DeviceRepository : IDeviceRepository
	{
		private readonly INVisionDevicesContext _nVisionDevicesContext;

		public DeviceRepository(INVisionDevicesContext nVisionDevicesContext)
		{
			_nVisionDevicesContext = nVisionDevicesContext;
		}

		public IOrderedQueryable<Device> Get(IEnumerable<IFilter<Device>> filters, IOrder<Device> ordering)
		{
			// Each filter contributes its expression, and the filtered query is passed to the
			// ordering, which returns the sorted query.
			var query = Get(filters.Select(f => f.Filter));
			return ordering.Order(query);
		}

		public IQueryable<Device> Get(IEnumerable<System.Linq.Expressions.Expression<System.Func<Device, bool>>> filters)
		{
			var initialQuery = _nVisionDevicesContext.NVisionDevices.AsQueryable();
			// Folds the filters into chained Where calls, so every filter must hold; an empty list
			// returns every device unfiltered.
			return filters.Aggregate(initialQuery, (current, filter) => current.Where(filter));
		}

		public Device Get(int pkey)
		{
			// FirstOrDefault yields null on no match, which is turned into a NotFoundException
			// carrying the requested key.
			var device = _nVisionDevicesContext.NVisionDevices.FirstOrDefault(d => d.Id == pkey);
			if (device == null)
			{
				throw new NotFoundException<Device>(pkey);
			}
			return device;
		}


		public IQueryable<Device> GetAll()
		{
			return _nVisionDevicesContext.NVisionDevices.AsQueryable();
		}
	}
}
