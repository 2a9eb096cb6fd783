/*
 * Registers Mapster mappings from the ReportTemplate entity to three DTO shapes: a simple DTO, a
 * full DTO and a tree DTO built from a tuple. Each one maps CreatedBy and UpdatedBy from the
 * navigation users. The permission and favorite flags are ignored, so mapping leaves them at their
 * defaults, and SearchQuery sets them afterwards through FillPermissions.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates;

public class ReportTemplateMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // Space is read through Folder.Space, so the query needs Folder and Space loaded, as
        // SearchQuery does with Include and ThenInclude.
        config.ForType<ReportTemplate, ReportTemplateSimpleDto>()
            .Map(dst => dst.CreatedBy, src => src.CreatedByUser)
            .Map(dst => dst.UpdatedBy, src => src.UpdatedByUser)
            .Map(dst => dst.Space, src => src.Folder.Space)
            .Ignore(dst => dst.CanEdit)
            .Ignore(dst => dst.CanDelete)
            .Ignore(dst => dst.CanMove)
            .Ignore(dst => dst.CanAddToFavorite)
            .Ignore(dst => dst.IsFavorite);

        // Parameters and VersionNumber are also ignored, so any caller mapping to this DTO must
        // set them separately.
        config.ForType<ReportTemplate, ReportTemplateDto>()
            .Map(dst => dst.CreatedBy, src => src.CreatedByUser)
            .Map(dst => dst.UpdatedBy, src => src.UpdatedByUser)
            .Map(dst => dst.Space, src => src.Folder.Space)
            .Ignore(dst => dst.Parameters)
            .Ignore(dst => dst.VersionNumber)
            .Ignore(dst => dst.CanEdit)
            .Ignore(dst => dst.CanDelete)
            .Ignore(dst => dst.CanMove)
            .Ignore(dst => dst.CanAddToFavorite)
            .Ignore(dst => dst.IsFavorite);

        // Item1 fills the whole DTO first, and then the lists in Item2 and Item3 set Schedules and
        // Parameters.
        config.ForType<(ReportTemplate, List<Contracts.ReportSchedules.ReportScheduleDto>, List<Reporting.Contracts.ReportParameterSets.ReportParameterSetDto>), ReportTemplateTreeDto>()
            .Map(dst => dst, src => src.Item1)
            .Map(dst => dst.Schedules, src => src.Item2)
            .Map(dst => dst.Parameters, src => src.Item3)
            .Map(dst => dst.CreatedBy, src => src.Item1.CreatedByUser)
            .Map(dst => dst.UpdatedBy, src => src.Item1.UpdatedByUser)
            .Ignore(dst => dst.CanEdit)
            .Ignore(dst => dst.CanDelete)
            .Ignore(dst => dst.CanMove)
            .Ignore(dst => dst.CanAddToFavorite)
            .Ignore(dst => dst.IsFavorite);
    }
}
