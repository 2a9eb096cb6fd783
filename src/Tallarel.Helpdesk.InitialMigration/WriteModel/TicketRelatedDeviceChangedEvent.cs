/*
 * Related device change event with the old and new device ids, both strings, and their names.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketRelatedDeviceChangedEvent : TicketEvent
	{
		public string NewRelatedDeviceId { get; set; }

		public string NewRelatedDeviceName { get; set; }

		public string OldRelatedDeviceId { get; set; }

		public string OldRelatedDeviceName { get; set; }
	}
}
