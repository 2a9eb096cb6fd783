/*
 * Brings one stored device in line with its remote counterpart fetched through the connector. It
 * loads the local record first, then the remote one, and chooses create, delete or update by which
 * of the two exists. When neither exists, nothing happens.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Mapster;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.RefreshDevice;

public sealed class RefreshDeviceCommandHandler
    : ICommandHandler<RefreshDeviceCommand>
{
    private readonly IMapper _mapper;
    private readonly IDeviceConnector _deviceConnector;
    private readonly IDeviceRepository _deviceRepository;

    public RefreshDeviceCommandHandler(
        IMapper mapper,
        IDeviceConnector deviceConnector,
        IDeviceRepository deviceRepository)
    {
        _mapper = mapper;
        _deviceConnector = deviceConnector;
        _deviceRepository = deviceRepository;
    }

    public async Task Handle(RefreshDeviceCommand request, CancellationToken cancellationToken)
    {
        var localDevice = await _deviceRepository.GetByIdAsync(request.DeviceId, cancellationToken);

        var device = await _deviceConnector.GetDeviceByIdAsync(request.DeviceId, cancellationToken);

        if (localDevice is null && device is not null)
        {
            // Remote only: the remote data is mapped to an update model and a new device is
            // created under the remote id.
            var deviceUpdateModel = _mapper.Map<DeviceUpdateModel>(device);
            await _deviceRepository.AddAsync(
                Device.Create(device.Id, deviceUpdateModel),
                cancellationToken);
        }
        else if (localDevice is not null && device is null)
        {
            // Local only: the device no longer exists remotely, so the local entity is marked
            // deleted.
            localDevice.Delete();
        }
        else if (localDevice is not null && device is not null)
        {
            var deviceUpdateModel = _mapper.Map<DeviceUpdateModel>(device);
            // Both exist: the local entity is updated in place from the mapped remote data.
            localDevice.Update(deviceUpdateModel);
        }
    }
}
