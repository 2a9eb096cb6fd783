/*
 * Lists the five most recently created devices, optionally limited to one map, with each device's
 * services sorted by name. The map is validated first, then the sorted query runs at ToArray and
 * each device is projected in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
	public class RecentlyDetectedDevicesWidgetDataService : BaseWidgetDataService, IWidgetDataService<RecentlyDetectedDevicesWidget>
	{
		private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
		private readonly INVisionDevicesContext _nVisionDevicesContext;

		public RecentlyDetectedDevicesWidgetDataService(INVisionDevicesContext nVisionDevicesContext, IDevicesAtlasTreeService devicesAtlasTreeService, IUnitOfWork unitOfWork) : base(unitOfWork)
		{
			_nVisionDevicesContext = nVisionDevicesContext;
			_devicesAtlasTreeService = devicesAtlasTreeService;
		}

		public class RecentlyDetectedDeviceServiceModel
		{
			[Required]
			public int Id { get; set; }
			[Required]
			public string Name { get; set; }
		}

		public class RecentlyDetectedDeviceModel
		{
			[Required]
			public DateTime Created { get; set; }
			[Required]
			public DeviceModel Device { get; set; }
			[Required]
			public RecentlyDetectedDeviceServiceModel[] Services { get; set; }
		}

		public object GetData(RecentlyDetectedDevicesWidget widget, object ordering)
		{
			TestLicense(widget);
			Require.IsTrue<MapNotFoundException>(_devicesAtlasTreeService.CheckIfMapExists(widget.MapId), () => new MapNotFoundException(widget.MapId));

			var query = _nVisionDevicesContext.NVisionDevices.AsQueryable();

			// Unlike the other widgets there is no FilterType here: a set MapId always narrows the
			// devices, and a null one keeps every map.
			if (widget.MapId != null)
			{
				query = query.Where(d => d.Maps.Any(m => m.MapId == widget.MapId.Value));
			}

			// Newest first by CreatedDateTime, so Take(5) below keeps the five latest detections.
			query = query.OrderByDescending(d => d.CreatedDateTime);
			
			// Services with a null name are given an empty one before sorting, so they come first
			// in the ordered list.
			return query.Take(5).ToArray().Select(x => new RecentlyDetectedDeviceModel
				{
					Created = x.CreatedDateTime,
					Device = new DeviceModel(x),
					Services = x.Services.Select(s => new RecentlyDetectedDeviceServiceModel {Id = s.Id, Name = s.Name ?? string.Empty}).OrderBy(s => s.Name).ToArray()
				})
				.ToArray();
		}
	}
}
