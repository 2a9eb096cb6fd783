/*
 * Forwards a device update to SignalR clients as a DeviceUpdatedEvent carrying the device name,
 * its VNC flag and the agent id; nothing is persisted, so no unit of work is involved.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.DepartamentsAndDevices;

namespace Tallarel.Helpdesk.Handlers.DepartmentsAndDevices;

public class NotifyViaSignalROnDeviceUpdated : IHandle<DeviceUpdated>
{
    private readonly ISignalRContext _context;

    public NotifyViaSignalROnDeviceUpdated(ISignalRContext context)
    {
        _context = context;
    }

    public void Handle(DeviceUpdated domainEvent)
    {
        _context.TrigerEvent(new DeviceUpdatedEvent(domainEvent.Name, domainEvent.IsVncEnabled, domainEvent.AgentId));
    }
}
