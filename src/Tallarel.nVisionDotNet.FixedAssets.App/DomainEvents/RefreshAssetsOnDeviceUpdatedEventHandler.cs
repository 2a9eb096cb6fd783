/*
 * Answers a DeviceUpdatedEvent by scheduling a refresh of the assets owned by the updated device,
 * but only when the event carries a department.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events;

namespace Tallarel.nVisionDotNet.FixedAssets.App.DomainEvents;

public class RefreshAssetsOnDeviceUpdatedEventHandler(
    ICommandScheduler commandScheduler)
    : IDomainEventHandler<DeviceUpdatedEvent>
{
    private ICommandScheduler _commandScheduler = commandScheduler;

    public async Task Handle(
        DeviceUpdatedEvent notification,
        CancellationToken cancellationToken)
    {
        // Events with a null DepartmentId schedule nothing, so assets owned by those devices are
        // not refreshed.
        if (notification.DepartmentId is not null)
        {
            await _commandScheduler.ScheduleAsync(
                command: new RefreshFixedAssetsOwnedByDeviceCommand(notification.EntityId));
        }
    }
}
