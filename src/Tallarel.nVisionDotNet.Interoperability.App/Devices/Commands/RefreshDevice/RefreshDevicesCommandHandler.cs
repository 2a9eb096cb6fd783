/*
 * Brings the whole local device set in line with the remote device list. Remote devices are added
 * or updated locally, and local devices absent from the remote list are deleted. Local devices are
 * indexed by id first, so most matches need no repository call.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Mapster;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.RefreshDevice;

public sealed class RefreshDevicesCommandHandler
    : ICommandHandler<RefreshDevicesCommand>
{
    private readonly IMapper _mapper;
    private readonly IDeviceConnector _deviceConnector;
    private readonly IDeviceRepository _deviceRepository;

    public RefreshDevicesCommandHandler(
        IMapper mapper,
        IDeviceConnector deviceConnector,
        IDeviceRepository deviceRepository)
    {
        _mapper = mapper;
        _deviceConnector = deviceConnector;
        _deviceRepository = deviceRepository;
    }

    public async Task Handle(RefreshDevicesCommand request, CancellationToken cancellationToken)
    {
        var localDevices = await _deviceRepository.GetAllAsync(cancellationToken: cancellationToken);

        var response = await _deviceConnector.GetDevicesAsync(cancellationToken);
        // A null response or null list counts as empty, which makes every local device a delete
        // candidate below.
        var remoteDevices = response?.List ?? [];

        // ToDictionary throws if two loaded devices share an id.
        var usersLocalCache = localDevices.ToDictionary(u => u.Id, u => u);

        foreach (var remoteDevice in remoteDevices)
        {
            var updateModel = _mapper.Map<DeviceUpdateModel>(remoteDevice);

            // An id missing from the loaded set gets one lookup before being added. A stored
            // record that GetAllAsync did not return is then updated rather than created again.
            if (!usersLocalCache.TryGetValue(remoteDevice.Id, out var localDevice))
            {
                localDevice = await _deviceRepository.GetByIdAsync(remoteDevice.Id, cancellationToken);
            }

            if (localDevice is not null)
            {
                localDevice.Update(updateModel);
            }
            else
            {
                await _deviceRepository.AddAsync(
                    Device.Create(remoteDevice.Id, updateModel), cancellationToken);
            }
        } 

        // This query runs lazily inside the loop and checks each local device against every remote
        // id. For example, local ids 1, 2 and 3 with remote ids 1 and 3 delete only device 2.
        var devicesToDelete = localDevices
            .Where(user => remoteDevices.All(u => u.Id != user.Id));

        foreach (var device in devicesToDelete)
        {
            device.Delete();
        }
    }
}
