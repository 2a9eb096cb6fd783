/*
 * Registers Mapster mappings from interoperability user, absence, device and department models to
 * their DTOs. The user's parsed Emails and OngoingAbsence are ignored here because
 * FixedAssetMappingService computes them after loading, from EmailsRaw and the user id.
 */
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Mapster;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Mapping;

internal sealed class InteroperabilityModelsMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // NewConfig replaces any earlier setup for this type pair, whereas ForType adds to it.
        config.NewConfig<User, UserDto>()
              .Map(dst => dst.UserRole, src => src.UserRoleHd)
              .Map(dst => dst.EmailsRaw, src => src.Emails)
              .Ignore(dst => dst.Emails!) // [!] - ignore because are complex property and will be mapped separately
              .Ignore(dst => dst.OngoingAbsence!);

        config.NewConfig<OngoingAbsence, OngoingAbsenceDto>()
              .Map(dst => dst.AbsenceStartDate, src => src.AbsenceStartDate)
              .Map(dst => dst.AbsenceEndDate, src => src.AbsenceEndDate)
              .Map(dst => dst.Replacement, src => src.ReplacementUser);

        config.ForType<Device, DeviceDto>()
              .Map(dst => dst.Department, src => src.Department);

        config.ForType<Department, DepartmentDto>();
    }
}
