/*
 * Domain event carrying a device's name, VNC flag and optional agent id. Its one constructor sets
 * all three, and serialization order puts AgentId first and Name last.
 */
using System;
using System.Runtime.Serialization;

using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents
{
	[DataContract(IsReference = true)]
	public class DeviceUpdated : IDomainEvent
	{
		public DeviceUpdated(string name, bool isVncEnabled, Guid? agentId)
		{
			this.Name = name;
			this.IsVncEnabled = isVncEnabled;
			this.AgentId = agentId;
		}
		
		[DataMember(Order = 1)]
		public Guid? AgentId { get; set; }

		[DataMember(Order = 2)]
		public bool IsVncEnabled { get; set; }

		[DataMember(Order = 3)]
		public string Name { get; set; }
	}
}
