/*
 * Read contract for devices. It adds a TryGet that reports a missing device with false rather than
 * an exception.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.DevicesAndDepartments.Devices
{
	public interface IDeviceRepository : IReadingAllRepository<int, Device>, IReadingRepository<int, Device>
	{
		bool TryGet(int deviceId, out Device device);
	}
}
