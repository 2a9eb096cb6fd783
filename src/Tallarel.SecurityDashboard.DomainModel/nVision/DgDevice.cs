/*
 * Describes a device with its own id and a separate DeviceId, plus its serial number, type and
 * trusted flag.
 */
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class DgDevice
	{
		public int DeviceId { get; set; }

		public string DisplayName { get; set; }

		public int Id { get; set; }

		public bool IsTrustedDevice { get; set; }

		public string SerialNumber { get; set; }

		public string Type { get; set; }
	}
}
