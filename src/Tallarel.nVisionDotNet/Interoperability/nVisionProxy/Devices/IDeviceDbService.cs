/*
 * Declares a single asynchronous lookup of device details by integer id.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public interface IDeviceDbService
{
    Task<DeviceDetails> GetDeviceDetailsByIdQuery(int id, CancellationToken cancellationToken = default);
}
