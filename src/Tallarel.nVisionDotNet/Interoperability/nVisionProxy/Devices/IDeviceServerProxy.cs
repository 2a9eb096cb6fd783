/*
 * Declares the remote device operations. Queries cover a map tree, device lists by session token
 * or by map, basic performance, all remote devices and one device by id. Commands shut down,
 * restart, delete with agent uninstall, or move a device to a department, and return no value.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public interface IDeviceServerProxy : IDisposable
{
    Task<MapTreeResponse> GetMapTree(GetMapTreeRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// GetDevicesBySessionToken and GetMapDevices share DeviceListResponse. GetDevices instead
    /// returns the separate RemoteDeviceListResponse and takes no request.
    /// </summary>
    Task<DeviceListResponse> GetDevicesBySessionToken(GetAllDevicesRequest request, CancellationToken cancellationToken = default);
    Task<DeviceListResponse> GetMapDevices(GetMapDevicesRequest request, CancellationToken cancellationToken = default);
    Task<BasicPerformanceResponse> GetBasicPerformance(GetBasicPerformanceRequest request, CancellationToken cancellationToken = default);

    Task ShutdownDevice(ShutdownDeviceRequest request,
        CancellationToken cancellationToken = default);

    Task RestartDevice(RestartDeviceRequest request, CancellationToken cancellationToken = default);

    Task DeleteDeviceAndUninstallAgent(DeleteDeviceAndUninstallAgentRequest request,
        CancellationToken cancellationToken = default);

    Task MoveToDepartment(MoveDeviceToDepartmentRequest request, CancellationToken cancellationToken = default);
    Task<RemoteDeviceListResponse> GetDevices(CancellationToken cancellationToken = default);
    Task<RemoteDevice> GetDeviceById(int id, CancellationToken cancellationToken = default);
}
