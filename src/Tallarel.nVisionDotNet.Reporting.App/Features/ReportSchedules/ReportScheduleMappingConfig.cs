/*
 * Registers Mapster mappings from the report schedule entity to a full and a simple schedule DTO.
 * Both share the user, cron and recipient mappings, and only the full DTO also carries the
 * parameters JSON.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Mapster;
using ScheduleEntity = Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules;

/// <summary>
/// Provides mapping configurations for report schedule entities and their DTO representations.
/// </summary>
public class ReportScheduleMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // RecipientsJson needs an explicit map because the DTO member is named RecipientJson.
        // ParametersMismatch is true when the schedule's parameters schema version differs from
        // the one its template now has, e.g. 2 versus 3.
        config.ForType<ScheduleEntity, ReportScheduleDto>()
            .Map(dst => dst.CreatedBy, src => src.CreatedByUser)
            .Map(dst => dst.UpdatedBy, src => src.UpdatedByUser)
            .Map(dst => dst.ParametersMismatch, src => src.ParametersSchemaVersion != src.Template.ParametersSchemaVersion)
            .Map(dest => dest.Cron, src => src.Cron)
            .Map(dest => dest.ParametersJson, src => src.ParametersJson)
            .Map(dest => dest.RecipientJson, src => src.RecipientsJson)
            .Ignore(dst => dst.Frequency)
            .Ignore(dst => dst.Parameters)
            .Ignore(dst => dst.Recipient)
            .Ignore(dst => dst.IsFavorite);

        // Same rules as above without the parameters members. Frequency, Recipient and IsFavorite
        // are ignored, so Mapster leaves them at their default values.
        config.ForType<ScheduleEntity, ReportScheduleSimpleDto>()
            .Map(dst => dst.CreatedBy, src => src.CreatedByUser)
            .Map(dst => dst.UpdatedBy, src => src.UpdatedByUser)
            .Map(dst => dst.ParametersMismatch, src => src.ParametersSchemaVersion != src.Template.ParametersSchemaVersion)
            .Map(dest => dest.Cron, src => src.Cron)
            .Map(dest => dest.RecipientJson, src => src.RecipientsJson)
            .Ignore(dst => dst.Frequency)
            .Ignore(dst => dst.Recipient)
            .Ignore(dst => dst.IsFavorite);
    }
}
