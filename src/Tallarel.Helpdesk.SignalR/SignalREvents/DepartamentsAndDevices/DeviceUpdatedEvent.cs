/*
 * Device change notice sent to the fixed group "UpdateDevices" whatever the device; Origin is
 * never assigned here, so it stays null.
 */
using System;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.DepartamentsAndDevices
{
	public class DeviceUpdatedEvent : ASignalREvent
	{
		public readonly Guid? AgentId;
		public readonly bool IsVncEnabled;
		public readonly string Name;

		public DeviceUpdatedEvent(string name, bool isVncEnabled, Guid? agentId)
		{
			Name = name;
			IsVncEnabled = isVncEnabled;
			AgentId = agentId;
		}

		public override EventType EventType => EventType.UpdatedDevice;

		public override string SubscriptionGroupName => "UpdateDevices";
	}
}
