/*
 * Moves a batch of devices into one department with one connector call per device id, each
 * carrying the caller's session token. All calls start before any is awaited. A failing device
 * neither stops the others nor fails the command. Once every task has ended, each faulted one is
 * logged with its device id and reported in the result.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.MoveDevicesToDepartment;

public sealed class MoveDevicesToDepartmentCommandHandler
    : IProxyCommandHandler<MoveDevicesToDepartmentCommand, MoveDevicesToDepartmentResultDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly CallContext _callContext;
    private readonly ILogger<MoveDevicesToDepartmentCommandHandler> _logger;

    public MoveDevicesToDepartmentCommandHandler(
        IDeviceConnector deviceConnector,
        CallContext callContext,
        ILogger<MoveDevicesToDepartmentCommandHandler> logger)
    {
        _deviceConnector = deviceConnector;
        _callContext = callContext;
        _logger = logger;
    }

    public async Task<MoveDevicesToDepartmentResultDto> Handle(
        MoveDevicesToDepartmentCommand command, CancellationToken cancellationToken)
    {
        // ToList runs the Select once, so every request starts here. Enumerating the lazy query
        // again would call MoveToDepartmentAsync a second time for each id.
        var tasks = command.DeviceIds.Select(deviceId =>
        {
            var request = new MoveDeviceToDepartmentRequest
            {
                SessionToken = _callContext.GetSessionToken(),
                DeviceId = deviceId,
                DepartmentId = command.DepartmentId,
            };

            return new
            {
                DeviceId = deviceId,
                Task = _deviceConnector.MoveToDepartmentAsync(request, cancellationToken),
            };
        }).ToList();

        try
        {
            // WhenAll rethrows only one fault, so the catch swallows it and each task's own
            // Exception is read below instead.
            await Task.WhenAll(tasks.Select(x => x.Task));
        }
        catch (Exception)
        {
            // continue
        }

        // Only faulted tasks have a non-null Exception. For ids 1 to 5 with 2 and 4 faulted, this
        // yields two entries.
        var failedDevices = tasks
            .Where(x => x.Task.Exception is not null)
            .Select(x => new { x.DeviceId, x.Task.Exception })
            .ToList();

        foreach (var failedDevice in failedDevices)
        {
            _logger.LogError(
                "An error occurred while trying to move device with id {DeviceId} to department with id {DepartmentId}: {Exception}",
                failedDevice.DeviceId,
                command.DepartmentId,
                failedDevice.Exception?.Message);
        }

        // Counts are taken from the input size: five ids with two faults give SuccessCount 3 and
        // FailureCount 2.
        return new MoveDevicesToDepartmentResultDto
        {
            SuccessCount = command.DeviceIds.Count - failedDevices.Count,
            FailureCount = failedDevices.Count,
            FailureDeviceIds = failedDevices.Select(x => x.DeviceId).ToList(),
        };
    }
}
