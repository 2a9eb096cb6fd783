/*
 * Reads one device from the local database through the device repository, treats soft-deleted
 * devices as not found, and maps the rest into a DeviceWithDepartmentDto. When the device has a
 * department id, the department is read in a second query on the database context and mapped into
 * the DTO. A department id with no matching row leaves the mapped value untouched.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Common;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using MapsterMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetDotnetDeviceById;

public sealed class GetDotnetDeviceByIdQueryHandler : IQueryHandler<GetDotnetDeviceByIdQuery, DeviceWithDepartmentDto>,
    IRequestHandler<GetDotnetDeviceByIdQuery, DeviceWithDepartmentDto>
{
    private readonly IDeviceRepository _deviceRepository;
    private readonly IInteroperabilityDbContext _dbContext;
    private readonly IMapper _mapper;

    public GetDotnetDeviceByIdQueryHandler(
        IDeviceRepository deviceRepository,
        IInteroperabilityDbContext dbContext,
        IMapper mapper)
    {
        _deviceRepository = deviceRepository;
        _dbContext = dbContext;
        _mapper = mapper;
    }

    public async Task<DeviceWithDepartmentDto> Handle(GetDotnetDeviceByIdQuery request, CancellationToken cancellationToken)
    {
        var device = await _deviceRepository.GetByIdAsync(request.Id, cancellationToken);
        
        // Deleted devices are reported exactly like absent ones, so a deleted id cannot be told
        // apart from one that never existed.
        if (device is null || device.Deleted)
        {
            throw new  NotFoundException<ErrorCode>(
                request.Id, ErrorCode.DeviceNotFound, $"Device with id {request.Id} not found.");
        }

        var dto = _mapper.Map<DeviceWithDepartmentDto>(device);
        
        // Load department if DepartmentId is set
        if (device.DepartmentId != null)
        {
            var department = await _dbContext.Departments
                .FirstOrDefaultAsync(d => d.Id == device.DepartmentId, cancellationToken);
            
            if (department != null)
            {
                // Department is assigned after the main mapping, so this value replaces whatever
                // the device mapping put there.
                dto.Department = _mapper.Map<DotnetDepartmentDto>(department);
            }
        }

        return dto;
    }
}
