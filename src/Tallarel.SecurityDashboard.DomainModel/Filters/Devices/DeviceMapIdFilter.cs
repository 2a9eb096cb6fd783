/*
 * Keeps only devices with at least one DeviceOnMap link whose MapId equals the id given at
 * construction. A device with no map links never matches.
 */
using System;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using System.Linq.Expressions;

namespace Tallarel.SecurityDashboard.DomainModel.Filters.Devices
{
	public class DeviceMapIdFilter : IFilter<Device>
	{
		private readonly int _mapId;

	    public DeviceMapIdFilter(int mapId)
	    {
	        _mapId = mapId;
	    }
        
	    public Expression<Func<Device, bool>> Filter { get { return d => d.Maps.Any(m => m.MapId == _mapId); } }
	}
}
