/*
 * Completes fixed-asset DTOs by loading their responsible user, owner device and owner department
 * from repositories, using the ids already on each DTO. A property is left untouched when its id
 * is null. Each kind of lookup goes through a per-instance dictionary keyed by id that also stores
 * null results, so later requests for the same id are served from the dictionary. Users get extra
 * work after loading: their emails are parsed from the raw field and, when the role allows it, an
 * ongoing absence is attached. The sequence overload awaits one DTO after another, so within one
 * call the lookups do not overlap on the shared dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Extensions;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Mapping;

public interface IFixedAssetMappingService
{
    Task<FixedAssetDto> FillNavigationPropertiesAsync(FixedAssetDto dto, CancellationToken cancellationToken);
    
    /// <summary>
    /// Implementers get this default interface method without writing it. Each DTO is filled in
    /// place, and the returned reference is discarded.
    /// </summary>
    public async Task FillNavigationPropertiesAsync(IEnumerable<FixedAssetDto> dtos, CancellationToken cancellationToken)
    {
        foreach (var dto in dtos)
        {
            await FillNavigationPropertiesAsync(dto, cancellationToken);
        }
    }
}

public sealed class FixedAssetMappingService : IFixedAssetMappingService
{
    private readonly IUserRepository _userRepository;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IDepartmentRepository _departmentRepository;
    private readonly IOngoingAbsenceRepository _ongoingAbsenceRepository;
    
    /// <summary>
    /// These caches live as long as this instance; a null value means the repository found nothing
    /// for that id.
    /// </summary>
    private readonly Dictionary<int, UserDto?> _scopeUserCache;
    private readonly Dictionary<int, DeviceDto?> _scopeDeviceCache;
    private readonly Dictionary<int, DepartmentDto?> _scopeDepartmentCache;

    public FixedAssetMappingService(
        IUserRepository userRepository,
        IDeviceRepository deviceRepository,
        IDepartmentRepository departmentRepository,
        IOngoingAbsenceRepository ongoingAbsenceRepository)
    {
        _userRepository = userRepository;
        _deviceRepository = deviceRepository;
        _departmentRepository = departmentRepository;
        _ongoingAbsenceRepository = ongoingAbsenceRepository;
        
        _scopeUserCache = new Dictionary<int, UserDto?>();
        _scopeDeviceCache = new Dictionary<int, DeviceDto?>();
        _scopeDepartmentCache = new Dictionary<int, DepartmentDto?>();
    }

    public async Task<FixedAssetDto> FillNavigationPropertiesAsync(FixedAssetDto dto, CancellationToken cancellationToken)
    {
        if (dto.ResponsibleUserId.HasValue)
        {
            dto.ResponsibleUser = await GetUserDtoAsync(dto.ResponsibleUserId.Value, cancellationToken);
        }
        
        if (dto.OwnerDeviceId.HasValue)
        {
            dto.OwnerDevice = await GetDeviceDtoAsync(dto.OwnerDeviceId.Value, cancellationToken);
        }
        
        if (dto.OwnerDepartmentId.HasValue)
        {
            dto.OwnerDepartment = await GetDepartmentDtoAsync(dto.OwnerDepartmentId.Value, cancellationToken);
        }
        
        return dto;
    }

    private async Task<UserDto?> GetUserDtoAsync(int userId, CancellationToken cancellationToken)
    {
        // TryGetValue also succeeds for a cached null, so a missing user is not queried again.
        if (_scopeUserCache.TryGetValue(userId, out var userDto))
        {
            return userDto;
        }

        userDto = await _userRepository.GetByIdAsync<UserDto>(userId, cancellationToken);
        
        if (userDto is not null)
        {
            // Emails is ignored by the mapping config, so it is built here from the raw string.
            userDto.Emails = userDto.EmailsRaw.ListAdditionalEmails().ToArray();
            
            if (userDto.UserRole.CanHasAbsence())
            {
                // The absence is looked up with the user's own id as the key.
                userDto.OngoingAbsence = await GetAbsenceDtoAsync(userDto.Id, cancellationToken);
            }
        }
        
        // The result is stored even when null, together with the emails and absence set above.
        _scopeUserCache[userId] = userDto;
        return userDto;
    }

    private async Task<OngoingAbsenceDto?> GetAbsenceDtoAsync(int absenceId, CancellationToken cancellationToken)
    {
        return await _ongoingAbsenceRepository.GetByIdAsync<OngoingAbsenceDto>(absenceId, cancellationToken);
    }

    private async Task<DeviceDto?> GetDeviceDtoAsync(int deviceId, CancellationToken cancellationToken)
    {
        if (_scopeDeviceCache.TryGetValue(deviceId, out var deviceDto))
        {
            return deviceDto;
        }

        deviceDto = await _deviceRepository.GetByIdAsync<DeviceDto>(deviceId, cancellationToken);
        _scopeDeviceCache[deviceId] = deviceDto;
        return deviceDto;
    }

    private async Task<DepartmentDto?> GetDepartmentDtoAsync(int departmentId, CancellationToken cancellationToken)
    {
        if (_scopeDepartmentCache.TryGetValue(departmentId, out var departmentDto))
        {
            return departmentDto;
        }

        departmentDto = await _departmentRepository.GetByIdAsync<DepartmentDto>(departmentId, cancellationToken);
        _scopeDepartmentCache[departmentId] = departmentDto;
        return departmentDto;
    }
} 
