/*
 * Maps a license response to its DTO by renaming the Is-prefixed flags, converting the expiry to
 * UTC and splitting the combined module flags into an array of single modules.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;
using AutoMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.System;

public class SystemMappingProfile : Profile
{
	/// <summary>
	/// This array is built once per process and reused by every license mapping.
	/// </summary>
	private static readonly NVisionModule[] AllModules = Enum.GetValues<NVisionModule>();

	public SystemMappingProfile()
	{
		// A null expiry stays null, and ToUniversalTime leaves Utc values as they are and treats
		// Unspecified ones as local. Each module value is cast to the flags type and kept if its
		// bits are set, so flags holding two modules yield a two-element array in AllModules
		// order.
		CreateMap<LicenseResponse, LicenseDto>()
			.ForMember(dst => dst.FreemiumVersion, opt => opt.MapFrom(src => src.IsFreemium))
			.ForMember(dst => dst.TrialVersion, opt => opt.MapFrom(src => src.IsTrial))
			.ForMember(dst => dst.ActiveSA, opt => opt.MapFrom(src => src.IsServiceAgreement))
			.ForMember(dst => dst.Offline, opt => opt.MapFrom(src => src.IsOffline))
			.ForMember(dst => dst.CloudConnect, opt => opt.MapFrom(src => src.IsCloudConnect))
			.ForMember(dst => dst.Expires, opt => opt.MapFrom(src => src.Expires.HasValue ? src.Expires.Value.ToUniversalTime() : (DateTime?)null))
			.ForMember(dst => dst.Modules, opt => opt.MapFrom(src => AllModules.Where(m => src.Modules.HasFlag((NVisionModules)m)).ToArray()));
	}
}
