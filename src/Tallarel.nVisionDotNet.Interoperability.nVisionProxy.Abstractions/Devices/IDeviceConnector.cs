/*
 * Declares device operations: lookups by integer id, device lists, the map tree and map devices,
 * basic performance, and commands to shut down, restart, delete with agent uninstall, or move a
 * device to a department. Reads return typed responses, while the four commands return a bare
 * Task.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;

public interface IDeviceConnector
{
    Task<RemoteDevice> GetDeviceByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<RemoteDeviceListResponse> GetDevicesAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Shares DeviceListResponse with GetMapDevicesAsync, while GetDevicesAsync returns the
    /// separate RemoteDeviceListResponse type.
    /// </summary>
    Task<DeviceListResponse> GetDevicesBySessionTokenAsync(GetAllDevicesRequest request, CancellationToken cancellationToken = default);
    Task<MapTreeResponse> GetMapTreeAsync(GetMapTreeRequest request, CancellationToken cancellationToken = default);
    Task<DeviceListResponse> GetMapDevicesAsync(GetMapDevicesRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes the same int id as GetDeviceByIdAsync but returns DeviceDetailsResponse instead of
    /// RemoteDevice.
    /// </summary>
    Task<DeviceDetailsResponse> GetDeviceDetailsByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<BasicPerformanceResponse> GetBasicPerformanceAsync(GetBasicPerformanceRequest request, CancellationToken cancellationToken = default);
    Task ShutdownDeviceAsync(ShutdownDeviceRequest request, CancellationToken cancellationToken = default);
    Task RestartDeviceAsync(RestartDeviceRequest request, CancellationToken cancellationToken = default);
    Task DeleteDeviceAndUninstallAgentAsync(DeleteDeviceAndUninstallAgentRequest request, CancellationToken cancellationToken = default);
    Task MoveToDepartmentAsync(MoveDeviceToDepartmentRequest request, CancellationToken cancellationToken = default);
}
