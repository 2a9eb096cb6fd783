/*
 * Returns one page of devices from the local database with their departments attached. The
 * repository applies a DeviceSpecification built from the request's offset and limit. The
 * departments of the page's devices are then loaded in a single query and matched to each device
 * by id. The returned page keeps the total, offset and limit reported by the repository.
 */
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using MapsterMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetDotnetDevices;

public sealed class GetDotnetDevicesQueryHandler : IRequestHandler<GetDotnetDevicesQuery, PageResultV2<DeviceWithDepartmentDto>>
{
    private readonly IDeviceRepository _deviceRepository;
    private readonly IInteroperabilityDbContext _dbContext;
    private readonly CallContext _callContext;
    private readonly IMapper _mapper;

    public GetDotnetDevicesQueryHandler(
        IDeviceRepository deviceRepository,
        IInteroperabilityDbContext dbContext,
        CallContext callContext,
        IMapper mapper)
    {
        _deviceRepository = deviceRepository;
        _dbContext = dbContext;
        _callContext = callContext;
        _mapper = mapper;
    }

    /// <summary>
    /// Offset becomes Skip and Limit becomes Take. With Offset 20 and Limit 10, the page holds at
    /// most ten devices that come after the first twenty.
    /// </summary>
    public async Task<PageResultV2<DeviceWithDepartmentDto>> Handle(GetDotnetDevicesQuery request, CancellationToken cancellationToken)
    {
        // nVision has no companies: the page is taken from all devices.
        var pagedDevices = await _deviceRepository.GetAsync(
            new DeviceSpecification(_dbContext, null) { Skip = request.Offset, Take = request.Limit }, cancellationToken);

        // Load the departments of the devices on this page
        var departmentIds = pagedDevices.Items
            .Where(device => device.DepartmentId.HasValue)
            .Select(device => device.DepartmentId.Value)
            .ToArray();

        // One query fetches every department referenced on the page, instead of one query per
        // device. Ids repeated across devices do no harm because Contains only tests membership,
        // and keying by Id gives each department once.
        var departmentsById = await _dbContext.Departments
            .Where(department => departmentIds.Contains(department.Id))
            .ToDictionaryAsync(department => department.Id, cancellationToken);

        // DTO map
        var dtos = pagedDevices.Items.Select(device => 
        {
            var dto = _mapper.Map<DeviceWithDepartmentDto>(device);
            
            // Find and map department if there's one
            if (device.DepartmentId.HasValue && departmentsById.TryGetValue(device.DepartmentId.Value, out var department))
            {
                // A device whose department id has no entry in the dictionary keeps the department
                // value produced by the device mapping.
                dto.Department = _mapper.Map<DotnetDepartmentDto>(department);
            }
            
            return dto;
        }).ToList();

        return new PageResultV2<DeviceWithDepartmentDto>(dtos, pagedDevices.Total, pagedDevices.Offset, pagedDevices.Limit);
    }
}
