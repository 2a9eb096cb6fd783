/*
 * Joins a device to a map by id and keeps a navigation to the device.
 */
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class DeviceOnMap
	{
        public virtual Device Device { get; set; }
		
		public int DeviceId { get; set; }

		public int MapId { get; set; }
	}
}
