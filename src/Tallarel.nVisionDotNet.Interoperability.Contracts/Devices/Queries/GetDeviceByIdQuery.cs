/*
 * Positional query record that looks up one device by ID and returns DeviceSimpleDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetDeviceByIdQuery(int Id) : IQuery<DeviceSimpleDto>;
