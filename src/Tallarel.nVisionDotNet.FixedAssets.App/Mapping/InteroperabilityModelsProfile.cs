/*
 * Registers AutoMapper maps from interoperability domain models (users, absences, devices and
 * departments) to their contract DTOs. The user map leaves its absence and parsed email members
 * unmapped.
 */
using AutoMapper;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Mapping;

internal sealed class InteroperabilityModelsProfile : Profile
{
	public InteroperabilityModelsProfile()
	{
		// The raw email value goes to EmailsRaw while Emails is ignored, and UserRole comes from
		// UserRoleHd. Because OngoingAbsence is ignored, this map never fills the absence.
		CreateMap<User, UserDto>()
			.ForMember(dest => dest.UserRole, map => map.MapFrom(src => src.UserRoleHd))
			.ForMember(dest => dest.EmailsRaw, map => map.MapFrom(src => src.Emails))
			.ForMember(dest => dest.Emails, map => map.Ignore())
			.ForMember(dest => dest.OngoingAbsence, map => map.Ignore());

		CreateMap<OngoingAbsence, OngoingAbsenceDto>()
			.ForMember(dest => dest.AbsenceStartDate, map => map.MapFrom(src => src.AbsenceStartDate))
			.ForMember(dest => dest.AbsenceEndDate, map => map.MapFrom(src => src.AbsenceEndDate))
			.ForMember(dest => dest.Replacement, map => map.MapFrom(src => src.ReplacementUser));

		CreateMap<Device, DeviceDto>()
			.ForMember(dest => dest.Department, map => map.MapFrom(src => src.Department));

		CreateMap<Department, DepartmentDto>();
	}
}
