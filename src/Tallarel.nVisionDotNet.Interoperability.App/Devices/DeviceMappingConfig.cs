/*
 * Registers Mapster rules that turn device queries into proxy requests, proxy responses into the
 * application's device DTOs, and domain devices into DTOs that carry a department. Every request
 * built from an IMessage gets its SessionToken from SessionTokenValueProvider.Resolve. The three
 * query-to-request pairs are tied to that rule through Include. Most pairs rely on Mapster's
 * default matching of members by name; only a few override members, ignore a destination member or
 * relax name casing.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Mapster;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Common.App.Mapster;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices;

internal sealed class DeviceMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // Include links each listed query/request pair to this base rule, so the SessionToken
        // mapping applies to them as well.
        config.ForType<IMessage, RequestBase>()
            .Map(dst => dst.SessionToken, SessionTokenValueProvider.Resolve)
            .Include<GetAllDevicesQuery, GetAllDevicesRequest>()
            .Include<GetMapDevicesQuery, GetMapDevicesRequest>()
            .Include<GetBasicPerformanceQuery, GetBasicPerformanceRequest>();

        // The included pairs are also registered on their own; apart from the session token, their
        // members map by matching names.
        config.ForType<GetAllDevicesQuery, GetAllDevicesRequest>();
        
        config.ForType<GetMapDevicesQuery, GetMapDevicesRequest>();
        
        config.ForType<GetBasicPerformanceQuery, GetBasicPerformanceRequest>();

        // This pair maps in the reverse direction, from a DTO back to a request-side model.
        config.ForType<PreviousCpuPerformanceDto, PreviousCpuPerformance>();
        
        //Common
        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.DeviceListResponse, DeviceListDto>();
        
        // IgnoreCase lets members whose names differ only in letter case still match, for example
        // a source "deviceName" and a destination "DeviceName".
        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.Device, DeviceDto>()
            .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);

        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.BasicPerformanceResponse, BasicPerformanceDto>();

        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.CpuPerformance, CpuPerformanceDto>();

        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.UserInfoWithIssue, UserInfoWithIssueDto>();

        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.DeviceDetails, DeviceDetailDto>();

        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.StorageVolume, StorageVolumeDto>();

        // Mapping from nVision.Abstractions RemoteDevice type to DeviceSimpleDto
        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.RemoteDevice, DeviceSimpleDto>()
            .Map(dst => dst.IpAddress, src => src.Ip);

        // Null name, friendly name, DNS and IP values become empty strings, so these four DTO
        // members never receive null from this mapping. Department is skipped and keeps the DTO's
        // default value.
        config.ForType<Device, DeviceWithDepartmentDto>()
            .Map(dst => dst.Name, src => src.DeviceName ?? string.Empty)
            .Map(dst => dst.FriendlyName, src => src.FriendlyName ?? string.Empty)
            .Map(dst => dst.Dns, src => src.Dns ?? string.Empty)
            .Map(dst => dst.Ip, src => src.Ip ?? string.Empty)
            .Ignore(dst => dst.Department);

        // Mapping from nVision.Abstractions RemoteDevice type to DeviceUpdateModel
        config.ForType<nVisionProxy.Abstractions.Devices.Models.Responses.RemoteDevice, DeviceUpdateModel>()
            .Map(dst => dst.FriendlyName, src => src.FriendlyName)
            .Map(dst => dst.DeviceName, src => src.Name);

    }
}
