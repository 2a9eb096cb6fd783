/*
 * Implements the device connector mostly as a pass-through to a JSON-RPC server proxy. Map tree
 * and map device queries, performance data, shutdown, restart, delete-and-uninstall, department
 * moves and device lookups all forward the request and cancellation token unchanged. Device
 * details alone come from the local database service. Every RPC method obtains the proxy afresh
 * from the connector before its call, so the facade keeps no proxy state of its own.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public sealed class DeviceConnectorFacade : IDeviceConnector
{
    private readonly DeviceJsonRpcConnector _deviceJsonRpcConnector;
    private readonly IDeviceDbService       _deviceDbService;

    public DeviceConnectorFacade(DeviceJsonRpcConnector deviceJsonRpcConnector, IDeviceDbService deviceDbService)
    {
        _deviceJsonRpcConnector = deviceJsonRpcConnector;
        _deviceDbService        = deviceDbService;
    }

    /// <summary>
    /// Awaiting the proxy before the call means a connection failure surfaces before the request is
    /// sent.
    /// </summary>
    public async Task<MapTreeResponse> GetMapTreeAsync(GetMapTreeRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        return await proxy.GetMapTree(request, cancellationToken);
    }

    public async Task<DeviceListResponse> GetMapDevicesAsync(GetMapDevicesRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        return await proxy.GetMapDevices(request, cancellationToken);
    }

    public async Task<BasicPerformanceResponse> GetBasicPerformanceAsync(GetBasicPerformanceRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        return await proxy.GetBasicPerformance(request, cancellationToken);
    }

    /// <summary>
    /// Shutdown, restart and the delete below return no result; a task that completes without an
    /// exception is the only sign the remote call succeeded.
    /// </summary>
    public async Task ShutdownDeviceAsync(ShutdownDeviceRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        await proxy.ShutdownDevice(request, cancellationToken);
    }

    public async Task RestartDeviceAsync(RestartDeviceRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        await proxy.RestartDevice(request, cancellationToken);
    }

    public async Task DeleteDeviceAndUninstallAgentAsync(DeleteDeviceAndUninstallAgentRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        await proxy.DeleteDeviceAndUninstallAgent(request, cancellationToken);
    }

    /// <summary>
    /// The move request is forwarded as given, with no local check against the database.
    /// </summary>
    public async Task MoveToDepartmentAsync(MoveDeviceToDepartmentRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        await proxy.MoveToDepartment(request, cancellationToken);
    }

    /// <summary>
    /// Unlike the department facade, a single item by id is fetched remotely here, not from the
    /// database.
    /// </summary>
    public async Task<RemoteDevice> GetDeviceByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        return await proxy.GetDeviceById(id, cancellationToken);
    }

    /// <summary>
    /// Takes no request object, unlike the session-token variant below, which forwards a
    /// GetAllDevicesRequest.
    /// </summary>
    public async Task<RemoteDeviceListResponse> GetDevicesAsync(CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        return await proxy.GetDevices(cancellationToken);
    }

    public async Task<DeviceListResponse> GetDevicesBySessionTokenAsync(GetAllDevicesRequest request, CancellationToken cancellationToken = default)
    {
        IDeviceServerProxy proxy = await _deviceJsonRpcConnector.GetServerProxyAsync();
        return await proxy.GetDevicesBySessionToken(request, cancellationToken);
    }

    /// <summary>
    /// The only database-backed method: it awaits the details for the id and wraps them in Details.
    /// If no device matches, Details holds the default rather than an error being raised.
    /// </summary>
    public async Task<DeviceDetailsResponse> GetDeviceDetailsByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        var details = await _deviceDbService.GetDeviceDetailsByIdQuery(id, cancellationToken);
        return new DeviceDetailsResponse { Details = details };
    }
}
