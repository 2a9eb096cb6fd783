/*
 * Reads devices from the device context and treats soft-deleted devices as absent in every method:
 * Get throws NotFoundException, GetAll filters them out and TryGet returns false.
 */
using System.Linq;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.DevicesAndDepartments.Devices
{
	internal class DeviceRepository : IDeviceRepository
	{
		private readonly IDeviceContext _context;

		public DeviceRepository(IDeviceContext context)
		{
			_context = context;
		}

		public Device Get(int pkey)
		{
			var device = _context.Devices.Find(pkey);
			if (device == null || device.Deleted)
				throw new NotFoundException<Device>();

			return device;
		}

		public IQueryable<Device> GetAll()
		{
			return _context.Devices.Where(x => !x.Deleted).OrderBy(x => x.Id);
		}

		public bool TryGet(int deviceId, out Device device)
		{
			device = _context.Devices.Find(deviceId);
			if (device == null || device.Deleted)
			{
				// Find may have returned a deleted device, and clearing it stops callers from
				// using it after a false result.
				device = null;
				return false;
			}

			return true;
		}
	}
}
