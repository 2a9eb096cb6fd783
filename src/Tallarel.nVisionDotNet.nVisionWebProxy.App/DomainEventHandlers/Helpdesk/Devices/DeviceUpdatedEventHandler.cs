/*
 * Turns a device-updated domain event into a DeviceUpdated event on the nVisionWeb bus. It reads
 * the current device record so the bus receives the device's friendly name, VNC flag and agent id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Devices;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Devices;

public sealed class DeviceUpdatedEventHandler : IDomainEventHandler<DeviceUpdatedEvent>
{
    private readonly INVisionWebDomainEventBus _nVisionWebDomainEventBus;
    private readonly IDeviceRepository _deviceRepository;

    public DeviceUpdatedEventHandler(
        INVisionWebDomainEventBus nVisionWebDomainEventBus,
        IDeviceRepository deviceRepository)
    {
        _nVisionWebDomainEventBus = nVisionWebDomainEventBus;
        _deviceRepository = deviceRepository;
    }

    public async Task Handle(DeviceUpdatedEvent notification, CancellationToken cancellationToken)
    {
        var device = await _deviceRepository.GetByIdAsync(notification.EntityId, cancellationToken);
        // A device the repository cannot find produces no event and no exception, so that update
        // is dropped without notice.
        if (device is not null)
        {
            // The notification's entity id is not part of this payload; the only identifier sent
            // is the device's agent id.
            _nVisionWebDomainEventBus.Trigger(new DeviceUpdated(
                device.FriendlyName, device.IsVncEnabled, device.AgentId));
        }
    }
}
