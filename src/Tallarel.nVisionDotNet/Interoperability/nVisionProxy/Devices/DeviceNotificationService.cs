/*
 * Converts a device-changed notification into a RefreshDeviceCommand with the device id. It
 * schedules that command with the scheduler registered under the "Interoperability" key.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public sealed class DeviceNotificationService(
    [FromKeyedServices("Interoperability")] IPersistingCommandScheduler persistingCommandScheduler) : IDeviceNotificationService
{
    private IPersistingCommandScheduler persistingCommandScheduler = persistingCommandScheduler;

    /// <summary>
    /// Only DeviceId is taken from the argument; the returned task ends when ScheduleAsync does.
    /// </summary>
    public async Task NotifyDeviceChanged(DeviceNotificationArgument argument)
    {
        await persistingCommandScheduler.ScheduleAsync(new RefreshDeviceCommand()
        {
            DeviceId = argument.DeviceId
        });
    }
}
