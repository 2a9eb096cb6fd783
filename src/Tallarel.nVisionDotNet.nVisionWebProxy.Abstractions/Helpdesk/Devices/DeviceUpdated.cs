/*
 * Domain event describing a device update with its name, an optional agent id and whether VNC is
 * enabled.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Devices;

[NVisionWebDomainEventType("Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents.DeviceUpdated, Tallarel.Helpdesk.DevicesAndDepartments, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class DeviceUpdated : INVisionWebDomainEvent
{
    public string Name { get; set; }
    public Guid? AgentId { get; set; }
    public bool IsVncEnabled { get; set; }

    /// <summary>
    /// The constructor takes isVncEnabled before agentId, the reverse of the property order, so
    /// positional callers must follow this signature.
    /// </summary>
    public DeviceUpdated(string name, bool isVncEnabled, Guid? agentId)
    {
        Name = name;
        IsVncEnabled = isVncEnabled;
        AgentId = agentId;
    }
}
