/*
 * Names one integer-keyed service that belongs to a device.
 */
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class DeviceService
	{
		public virtual Device Device { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }
	}
}
