/*
 * Exposes device endpoints over HTTP by handing each bound request object to MediatR and wrapping
 * whatever comes back in a 200 result. Every action shares the one injected mediator and does no
 * work of its own, so filtering, paging, validation and not-found handling all happen behind the
 * mediator. The class-level Authorize requires an authenticated caller for every action, and the
 * single-device reads also demand the DeviceAccess policy.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Common;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

/// <summary>
/// Action templates combine with the api/devices prefix unless they start with ~/, which replaces
/// the prefix entirely.
/// </summary>
[Authorize]
[ApiController]
[Route("api/devices")]
public sealed class DevicesController : ControllerBase
{
    private readonly IMediator _mediator;

    public DevicesController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// The leading ~/ makes this action answer at v1/devices rather than api/devices/v1/devices,
    /// returning one page of devices together with their departments.
    /// </summary>
    [HttpGet("~/v1/devices")]
    [ProducesResponseType(typeof(PageResultV2<DeviceWithDepartmentDto>), 200)]
    public async Task<ActionResult<PageResultV2<DeviceWithDepartmentDto>>> GetDotnetDevicesAsync(GetDotnetDevicesQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }

    /// <summary>
    /// Also rooted outside the prefix; the int constraint means a non-numeric id segment does not
    /// match this route at all. The 404 listed here is only API description metadata, since this
    /// method itself only ever returns Ok.
    /// </summary>
    [HttpGet("~/v1/devices/{id:int}")]
    [Authorize(Policy = "DeviceAccess")]
    [ProducesResponseType(typeof(DeviceWithDepartmentDto), 200)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), 404)]
    public async Task<ActionResult<DeviceWithDepartmentDto>> GetDotnetDeviceByIdAsync(GetDotnetDeviceByIdQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }

    /// <summary>
    /// Resolves under api/devices/{id}/details and returns the detail view, behind the same
    /// DeviceAccess policy as the other single-device reads.
    /// </summary>
    [HttpGet("{id:int}/details")]
    [Authorize(Policy = "DeviceAccess")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), 404)]
    public async Task<ActionResult<DeviceDetailDto>> GetDeviceDetailByIdAsync(GetDeviceDetailByIdQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }
    
    
    /// <summary>
    /// Same route shape as the details action without the suffix, yielding the smaller
    /// DeviceSimpleDto.
    /// </summary>
    [HttpGet("{id:int}")]
    [Authorize(Policy = "DeviceAccess")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorResponse<ErrorCode>), 404)]
    public async Task<ActionResult<DeviceSimpleDto>> GetDeviceByIdAsync(GetDeviceByIdQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }
    
    /// <summary>
    /// This action and the two list actions below need only an authenticated caller, with no
    /// DeviceAccess policy.
    /// </summary>
    [HttpGet("basic-performance")]
    [ProducesResponseType(200)]
    public async Task<ActionResult<BasicPerformanceDto>> GetBasicPerformanceAsync(GetBasicPerformanceQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }
    
    [HttpGet("all-devices")]
    [ProducesResponseType(200)]
    public async Task<ActionResult<DeviceListDto>> GetAllDevicesAsync(GetAllDevicesQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }

    [HttpGet("map-devices")]
    [ProducesResponseType(200)]
    public async Task<ActionResult<DeviceListDto>> GetMapDevicesAsync(GetMapDevicesQuery query,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(query, cancellationToken);

        return Ok(response);
    }
    
    /// <summary>
    /// Consumes restricts the request to application/json, so other content types are rejected with
    /// 415 before the command reaches the mediator.
    /// </summary>
    [HttpPost("shutdown")]
    [Consumes("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), 400)]
    public async Task<ActionResult<ShutdownDevicesResultDto>> ShutdownDevicesAsync(ShutdownDevicesCommand command,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(command, cancellationToken);

        return Ok(response);
    }
    
    [HttpPost("restart")]
    [Consumes("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), 400)]
    public async Task<ActionResult<RestartDevicesResultDto>> RestartDevicesAsync(RestartDevicesCommand command,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(command, cancellationToken);

        return Ok(response);
    }

    /// <summary>
    /// The bare HttpDelete maps to api/devices itself, so the command travels in the JSON body
    /// rather than in the path.
    /// </summary>
    [HttpDelete]
    [Consumes("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), 400)]
    public async Task<ActionResult<DeleteDevicesAndUninstallAgentsResultDto>> DeleteDevicesAndUninstallAgentsAsync(
        DeleteDevicesAndUninstallAgentsCommand command,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(command, cancellationToken);

        return Ok(response);
    }
    
    /// <summary>
    /// PUT on api/devices/department; as with the other commands, any 400 arises outside this
    /// method, which only returns Ok.
    /// </summary>
    [HttpPut("department")]
    [Consumes("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ValidationExceptionResponse), 400)]
    public async Task<ActionResult<MoveDevicesToDepartmentResultDto>> MoveDevicesToDepartmentAsync(
        MoveDevicesToDepartmentCommand command,
        CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(command, cancellationToken);

        return Ok(response);
    }
}
