/*
 * Deletes a batch of devices and uninstalls their agents through the device connector, one request
 * per id. All requests run at once. A failing device does not stop the others or fail the command;
 * it is logged and reported in the returned counts and id list.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.DeleteDevicesAndUninstallAgents;

// ReSharper disable once UnusedType.Global - used in DI through reflection
public sealed class DeleteDevicesAndUninstallAgentsCommandHandler(
    IDeviceConnector deviceConnector,
    CallContext callContext,
    ILogger<DeleteDevicesAndUninstallAgentsCommandHandler> logger)
    : IProxyCommandHandler<DeleteDevicesAndUninstallAgentsCommand, DeleteDevicesAndUninstallAgentsResultDto>
{
    public async Task<DeleteDevicesAndUninstallAgentsResultDto> Handle(
        DeleteDevicesAndUninstallAgentsCommand command,
        CancellationToken cancellationToken)
    {
        // ToList starts every call here, exactly once, and keeps each task paired with its device
        // id; a lazy query would start the calls again each time it was enumerated.
        var tasks = command.DeviceIds
            .Select(deviceId =>
            {
                var request = new DeleteDeviceAndUninstallAgentRequest
                {
                    SessionToken = callContext.GetSessionToken(), DeviceId = deviceId
                };

                return new
                {
                    DeviceId = deviceId,
                    Task = deviceConnector.DeleteDeviceAndUninstallAgentAsync(request, cancellationToken)
                };
            })
            .ToList();

        try
        {
            // WhenAll rethrows only one exception; swallowing it lets every task be inspected
            // below instead of stopping at the first failure.
            await Task.WhenAll(tasks.Select(x => x.Task));
        }
        catch (Exception)
        {
            // ignored
        }

        var failedTasks = tasks
            .Where(x => x.Task.Exception != null)
            .Select(x => new { x.DeviceId, Exception = x.Task.Exception! })
            .ToList();

        foreach (var failedTask in failedTasks)
        {
            logger.LogError(
                "An error occurred while trying to delete device with id {DeviceId} and uninstall agent: {Exception}",
                failedTask.DeviceId,
                failedTask.Exception?.Message);
        }

        // Example: five ids with two faulted tasks give SuccessCount 3, FailureCount 2 and those
        // two ids in FailureDeviceIds.
        return new DeleteDevicesAndUninstallAgentsResultDto
        {
            SuccessCount = command.DeviceIds.Count - failedTasks.Count,
            FailureCount = failedTasks.Count,
            FailureDeviceIds = failedTasks.Select(x => x.DeviceId).ToList()
        };
    }
}
