/*
 * Answers a DeviceDeletedEvent by scheduling a RefreshFixedAssetsOwnedByDeviceCommand for that
 * device, so the refresh runs through the command scheduler and not inside this event handler.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events;

namespace Tallarel.nVisionDotNet.FixedAssets.App.DomainEvents;

public class RefreshAssetsOnDeviceDeletedEventHandler(
    ICommandScheduler commandScheduler)
    : IDomainEventHandler<DeviceDeletedEvent>
{
    private ICommandScheduler _commandScheduler = commandScheduler;

    public async Task Handle(
        DeviceDeletedEvent notification,
        CancellationToken cancellationToken)
    {
        // EntityId becomes the DeviceId used to filter the assets that get refreshed.
        await _commandScheduler.ScheduleAsync(
            command: new RefreshFixedAssetsOwnedByDeviceCommand(notification.EntityId));
    }
}
