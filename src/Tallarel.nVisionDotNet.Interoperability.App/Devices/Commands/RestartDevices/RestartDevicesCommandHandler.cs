/*
 * Restarts a batch of devices with one connector call per device id, each carrying the caller's
 * session token. It waits for all of the calls together. A failing device neither stops the others
 * nor fails the command. After all tasks end, each faulted one is logged with its id and counted
 * in the result.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.RestartDevices;

public sealed class RestartDevicesCommandHandler
    : IProxyCommandHandler<RestartDevicesCommand, RestartDevicesResultDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly CallContext _callContext;
    private readonly ILogger<RestartDevicesCommandHandler> _logger;

    public RestartDevicesCommandHandler(
        IDeviceConnector deviceConnector,
        CallContext callContext,
        ILogger<RestartDevicesCommandHandler> logger)
    {
        _deviceConnector = deviceConnector;
        _callContext = callContext;
        _logger = logger;
    }

    public async Task<RestartDevicesResultDto> Handle(RestartDevicesCommand command, CancellationToken cancellationToken)
    {
        // ToList starts every restart immediately and fixes the task list. Re-enumerating the lazy
        // Select would issue each restart a second time.
        var tasks = command.DeviceIds.Select(deviceId =>
        {
            var request = new RestartDeviceRequest
            {
                SessionToken = _callContext.GetSessionToken(),
                DeviceId = deviceId,
            };

            return new
            {
                DeviceId = deviceId,
                Task = _deviceConnector.RestartDeviceAsync(request, cancellationToken),
            };
        }).ToList();

        try
        {
            // WhenAll rethrows only one fault, so it is swallowed here and every task's own
            // Exception is inspected next.
            await Task.WhenAll(tasks.Select(x => x.Task));
        }
        catch (Exception)
        {
            // continue
        }

        // Only faulted tasks carry a non-null Exception, so only those are kept with their device
        // id.
        var failedDevices = tasks
            .Where(x => x.Task.Exception is not null)
            .Select(x => new { x.DeviceId, x.Task.Exception })
            .ToList();

        foreach (var failedDevice in failedDevices)
        {
            _logger.LogError(
                "An error occurred while trying to restart device with id {DeviceId}: {Exception}",
                failedDevice.DeviceId,
                failedDevice.Exception?.Message);
        }

        // Three ids with one faulted give SuccessCount 2 and FailureCount 1.
        return new RestartDevicesResultDto
        {
            SuccessCount = command.DeviceIds.Count - failedDevices.Count,
            FailureCount = failedDevices.Count,
            FailureDeviceIds = failedDevices.Select(x => x.DeviceId).ToList(),
        };
    }
}
