using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;

/// <summary>
/// Repository for the local copy of the nVision devices.
/// </summary>
public interface IDeviceRepository : IGenericRepository<Device, int>;
