/*
 * Names one integer-keyed counter that belongs to a device.
 */
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class DeviceCounter
	{
		public virtual Device Device { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }
	}
}
