/*
 * Shuts down a batch of devices through the device connector, starting one call per id at once and
 * waiting for all of them, then reports counts and the ids that failed. Each call carries the
 * session token read from the call context. Failures are logged per device and folded into the
 * result instead of being thrown, so the caller gets a result even when some or all shutdowns
 * fail.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.ShutdownDevices;

public sealed class ShutdownDevicesCommandHandler :
    IProxyCommandHandler<ShutdownDevicesCommand, ShutdownDevicesResultDto>,
    IRequestHandler<ShutdownDevicesCommand, ShutdownDevicesResultDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly CallContext _callContext;
    private readonly ILogger<ShutdownDevicesCommandHandler> _logger;

    public ShutdownDevicesCommandHandler(
        IDeviceConnector deviceConnector,
        CallContext callContext,
        ILogger<ShutdownDevicesCommandHandler> logger)
    {
        _deviceConnector = deviceConnector;
        _callContext = callContext;
        _logger = logger;
    }

    public async Task<ShutdownDevicesResultDto> Handle(ShutdownDevicesCommand command, CancellationToken cancellationToken)
    {
        // Every connector call is started while ToList runs, before anything is awaited, so the
        // shutdowns run concurrently. Each id stays paired with its task so that a failure can be
        // traced back to its device.
        var tasks = command.DeviceIds
            .Select(deviceId => new
            {
                DeviceId = deviceId,
                Task = _deviceConnector.ShutdownDeviceAsync(
                    new ShutdownDeviceRequest
                    {
                        SessionToken = _callContext.GetSessionToken(),
                        DeviceId = deviceId
                    }, cancellationToken)
            })
            .ToList();

        try
        {
            // WhenAll completes only after every task has finished, so the checks below see each
            // task in its final state.
            await Task.WhenAll(tasks.Select(x => x.Task));
        }
        catch (Exception)
        {
            // swallow aggregated exceptions and inspect individual tasks below
        }

        var failures = tasks
            .Where(x => x.Task.Exception != null)
            .Select(x => new { x.DeviceId, Exception = x.Task.Exception })
            .ToList();

        foreach (var failure in failures)
        {
            _logger.LogError("An error occurred while trying to shutdown device with id {DeviceId}: {Exception}",
                failure.DeviceId, failure.Exception?.Message);
        }

        // With five ids and two faulted tasks this gives SuccessCount 3 and FailureCount 2. The
        // subtraction assumes the ids are distinct, which the validator requires.
        return new ShutdownDevicesResultDto
        {
            SuccessCount = command.DeviceIds.Count - failures.Count,
            FailureCount = failures.Count,
            FailureDeviceIds = failures.Select(f => f.DeviceId).ToList()
        };
    }
}
