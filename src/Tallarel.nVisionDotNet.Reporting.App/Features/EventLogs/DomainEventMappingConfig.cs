/*
 * Registers Mapster rules that turn reporting domain events into the event-log DTOs from the
 * Contracts project. The first rule maps the interface pair IReportingDomainEvent to
 * IDomainEventDto and lists each concrete event with its DTO. Because of that list, adapting an
 * event held only as the interface produces the DTO that matches its runtime type. The per-type
 * rules below then adjust single pairs. They turn cron text into frequency DTOs, deserialize JSON
 * columns for parameters and email addresses, and derive a delivery error code from the error
 * message. They also leave some destination members unmapped.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets.Events;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Mapster;

using DomainReports = Tallarel.nVisionDotNet.Domain.Reports.Events;
using AppReports = Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.EventLogs;

/// <summary>
/// Implements Mapster's IRegister, so its rules go into whatever TypeAdapterConfig instance is
/// handed to Register rather than into state the class keeps itself.
/// </summary>
public class DomainEventMappingConfig : IRegister
{
    /// <summary>
    /// Only adds rules to the given config and returns nothing. Mapster reads these rules when it
    /// builds the adapters.
    /// </summary>
    public void Register(TypeAdapterConfig config)
    {
        // Each Include pairs a concrete domain event with its concrete DTO under the interface
        // mapping. This lets a caller that holds an IReportingDomainEvent get the right DTO
        // subtype. A new event type needs a line here as well as its own ForType rule below, or
        // mapping it through the interface has no derived pair to use.
        config.ForType<IReportingDomainEvent, IDomainEventDto>()
            .Include<ReportTemplateFolderCreatedEvent, ReportTemplateFolderCreatedEventDto>()
            .Include<ReportTemplateFolderDeletedEvent, ReportTemplateFolderDeletedEventDto>()
            .Include<ReportTemplateFolderMovedEvent, ReportTemplateFolderMovedEventDto>()
            .Include<ReportTemplateFolderNameChangedEvent, ReportTemplateFolderNameChangedEventDto>()
            .Include<ReportTemplateCreatedEvent, ReportTemplateCreatedEventDto>()
            .Include<ReportTemplateDeletedEvent, ReportTemplateDeletedEventDto>()
            .Include<ReportTemplateDescriptionChangedEvent, ReportTemplateDescriptionChangedEventDto>()
            .Include<ReportTemplateExportedEvent, ReportTemplateExportedEventDto>()
            .Include<ReportTemplateGeneratedEvent, ReportTemplateGeneratedEventDto>()
            .Include<ReportTemplateDataFetchedEvent, ReportTemplateDataFetchedEventDto>()
            .Include<ReportTemplateLayoutChangedEvent, ReportTemplateLayoutChangedEventDto>()
            .Include<ReportTemplateMovedEvent, ReportTemplateMovedEventDto>()
            .Include<ReportTemplateNameChangedEvent, ReportTemplateNameChangedEventDto>()
            .Include<ReportTemplateRestoredEvent, ReportTemplateRestoredEventDto>()
            .Include<ReportTemplateSpaceCreatedEvent, ReportTemplateSpaceCreatedEventDto>()
            .Include<ReportTemplateSpaceDeletedEvent, ReportTemplateSpaceDeletedEventDto>()
            .Include<ReportTemplateSpaceNameChangedEvent, ReportTemplateSpaceNameChangedEventDto>()
            .Include<ReportTemplateSpaceDescriptionChangedEvent, ReportTemplateSpaceDescriptionChangedEventDto>()
            .Include<ReportTemplateSpaceUserGroupsAddedEvent, ReportTemplateSpaceUserGroupsAddedEventDto>()
            .Include<ReportTemplateSpaceUserGroupsRemovedEvent, ReportTemplateSpaceUserGroupsRemovedEventDto>()
            .Include<ReportTemplateSpaceVisibilityChangedEvent, ReportTemplateSpaceVisibilityChangedEventDto>()
            .Include<ReportParameterSetCreatedEvent, ReportParameterSetCreatedEventDto>()
            .Include<ReportParameterSetDeletedEvent, ReportParameterSetDeletedEventDto>()
            .Include<ReportParameterSetNameChangedEvent, ReportParameterSetNameChangedEventDto>()
            .Include<ReportParameterSetParametersChangedEvent, ReportParameterSetParametersChangedEventDto>()
            .Include<ReportScheduleCreatedEvent, ReportScheduleCreatedEventDto>()
            .Include<ReportScheduleDeletedEvent, ReportScheduleDeletedEventDto>()
            .Include<ReportScheduleDescriptionChangedEvent, ReportScheduleDescriptionChangedEventDto>()
            .Include<ReportScheduleNameChangedEvent, ReportScheduleNameChangedEventDto>()
            .Include<ReportScheduleParameterChangedEvent, ReportScheduleParameterChangedEventDto>()
            .Include<ReportScheduleFileFormatChangedEvent, ReportScheduleFileFormatChangedEventDto>()
            .Include<ReportScheduleFrequencyChangedEvent, ReportScheduleFrequencyChangedEventDto>()
            .Include<ReportScheduleRecipientsAddedEvent, ReportScheduleRecipientsAddedEventDto>()
            .Include<ReportScheduleRecipientsRemovedEvent, ReportScheduleRecipientsRemovedEventDto>()
            .Include<DomainReports.ReportCreatedEvent, AppReports.ReportCreatedEventDto>()
            .Include<DomainReports.ReportGenerationStartedEvent, AppReports.ReportGenerationStartedEventDto>()
            .Include<DomainReports.ReportGenerationSucceededEvent, AppReports.ReportGenerationSucceededEventDto>()
            .Include<DomainReports.ReportGenerationFailedEvent, AppReports.ReportGenerationFailedEventDto>()
            .Include<DomainReports.ReportDeliverySucceededEvent, AppReports.ReportDeliverySucceededEventDto>()
            .Include<DomainReports.ReportDeliveryFailedEvent, AppReports.ReportDeliveryFailedEventDto>()
            .Include<DomainReports.ReportFileDownloadedEvent, AppReports.ReportFileDownloadedEventDto>();


        // These folder pairs add no custom settings. Their members are filled by Mapster's default
        // name matching between the event and the DTO.
        config.ForType<ReportTemplateFolderCreatedEvent, ReportTemplateFolderCreatedEventDto>();
        config.ForType<ReportTemplateFolderDeletedEvent, ReportTemplateFolderDeletedEventDto>();
        config.ForType<ReportTemplateFolderMovedEvent, ReportTemplateFolderMovedEventDto>();
        config.ForType<ReportTemplateFolderNameChangedEvent, ReportTemplateFolderNameChangedEventDto>();

        // The template event pairs also rely on default name matching. This includes exported,
        // generated and data-fetched events, which appear alongside the change events.
        config.ForType<ReportTemplateCreatedEvent, ReportTemplateCreatedEventDto>();
        config.ForType<ReportTemplateDeletedEvent, ReportTemplateDeletedEventDto>();
        config.ForType<ReportTemplateDescriptionChangedEvent, ReportTemplateDescriptionChangedEventDto>();
        config.ForType<ReportTemplateExportedEvent, ReportTemplateExportedEventDto>();
        config.ForType<ReportTemplateGeneratedEvent, ReportTemplateGeneratedEventDto>();
        config.ForType<ReportTemplateDataFetchedEvent, ReportTemplateDataFetchedEventDto>();
        config.ForType<ReportTemplateLayoutChangedEvent, ReportTemplateLayoutChangedEventDto>();
        config.ForType<ReportTemplateMovedEvent, ReportTemplateMovedEventDto>();
        config.ForType<ReportTemplateNameChangedEvent, ReportTemplateNameChangedEventDto>();
        config.ForType<ReportTemplateRestoredEvent, ReportTemplateRestoredEventDto>();

        // The template space pairs likewise use plain name matching. This covers user group
        // additions, user group removals and visibility changes.
        config.ForType<ReportTemplateSpaceCreatedEvent, ReportTemplateSpaceCreatedEventDto>();
        config.ForType<ReportTemplateSpaceDeletedEvent, ReportTemplateSpaceDeletedEventDto>();
        config.ForType<ReportTemplateSpaceNameChangedEvent, ReportTemplateSpaceNameChangedEventDto>();
        config.ForType<ReportTemplateSpaceDescriptionChangedEvent, ReportTemplateSpaceDescriptionChangedEventDto>();
        config.ForType<ReportTemplateSpaceUserGroupsAddedEvent, ReportTemplateSpaceUserGroupsAddedEventDto>();
        config.ForType<ReportTemplateSpaceUserGroupsRemovedEvent, ReportTemplateSpaceUserGroupsRemovedEventDto>();
        config.ForType<ReportTemplateSpaceVisibilityChangedEvent, ReportTemplateSpaceVisibilityChangedEventDto>();

        // The parameter set pairs use default matching. Their parameters-changed event is copied
        // as is, unlike the schedule parameter event below, which deserializes JSON.
        config.ForType<ReportParameterSetCreatedEvent, ReportParameterSetCreatedEventDto>();
        config.ForType<ReportParameterSetDeletedEvent, ReportParameterSetDeletedEventDto>();
        config.ForType<ReportParameterSetNameChangedEvent, ReportParameterSetNameChangedEventDto>();
        config.ForType<ReportParameterSetParametersChangedEvent, ReportParameterSetParametersChangedEventDto>();
        // The DTO's Frequency is built from the event's Cron string via ToReportFrequencyDto with
        // a null second argument. Recipients is ignored, so Mapster does not fill it and it keeps
        // the DTO's default value.
        config.ForType<ReportScheduleCreatedEvent, ReportScheduleCreatedEventDto>()
            .Map(dest => dest.Frequency, src => src.Cron.ToReportFrequencyDto(null))
            .Ignore(dest => dest.Recipients);
        // CreatedBy is excluded from the deleted-schedule DTO, so it is not filled from any
        // like-named source member.
        config.ForType<ReportScheduleDeletedEvent, ReportScheduleDeletedEventDto>()
            .Ignore(dest => dest.CreatedBy);

        // Description and name changes need no conversion and map by name.
        config.ForType<ReportScheduleDescriptionChangedEvent, ReportScheduleDescriptionChangedEventDto>();
        config.ForType<ReportScheduleNameChangedEvent, ReportScheduleNameChangedEventDto>();
        // The old and new parameter values are stored as JSON strings on the event. Both go
        // through the same DeserializeParameter call with the same arguments, null and false, so
        // the two sides come out in the same form and can be compared directly.
        config.ForType<ReportScheduleParameterChangedEvent, ReportScheduleParameterChangedEventDto>()
            .Map(dest => dest.OldParameters, src => src.OldParametersJson.DeserializeParameter(null, false))
            .Map(dest => dest.NewParameters, src => src.NewParametersJson.DeserializeParameter(null, false));
        
        // The file format change maps by name with no conversion.
        config.ForType<ReportScheduleFileFormatChangedEvent, ReportScheduleFileFormatChangedEventDto>();

        // The old and new cron strings are each converted with the same ToReportFrequencyDto call
        // used for created schedules. This keeps a frequency change in the same DTO shape as the
        // frequency shown on creation.
        config.ForType<ReportScheduleFrequencyChangedEvent, ReportScheduleFrequencyChangedEventDto>()
            .Map(d => d.OldFrequency, s => s.OldCron.ToReportFrequencyDto(null))
            .Map(d => d.NewFrequency, s => s.NewCron.ToReportFrequencyDto(null));
        
        // AddedRecipients is left unmapped, so the DTO carries its default for that member after
        // adaptation.
        config.ForType<ReportScheduleRecipientsAddedEvent, ReportScheduleRecipientsAddedEventDto>()
            .Ignore(dest => dest.AddedRecipients);
        // RemovedRecipients is left unmapped in the same way as the added list above.
        config.ForType<ReportScheduleRecipientsRemovedEvent, ReportScheduleRecipientsRemovedEventDto>()
            .Ignore(dest => dest.RemovedRecipients);

        // The report-created pair uses plain name matching. Unlike the six report pairs after it,
        // it does not ignore LastModifiedBy or IsScheduled, so those members are filled by name if
        // the event supplies them.
        config.ForType<DomainReports.ReportCreatedEvent, AppReports.ReportCreatedEventDto>();
        // The generation-started DTO gets neither LastModifiedBy nor IsScheduled from the event;
        // both stay at their defaults. The same pair of Ignore calls repeats on every later report
        // event.
        config.ForType<DomainReports.ReportGenerationStartedEvent, AppReports.ReportGenerationStartedEventDto>()
            .Ignore(dest => dest.LastModifiedBy)
            .Ignore(dest => dest.IsScheduled);
        // Generation success follows the same rule: name matching, with LastModifiedBy and
        // IsScheduled excluded.
        config.ForType<DomainReports.ReportGenerationSucceededEvent, AppReports.ReportGenerationSucceededEventDto>()
            .Ignore(dest => dest.LastModifiedBy)
            .Ignore(dest => dest.IsScheduled);
        // Generation failure uses the same two exclusions. Its remaining members map by name.
        config.ForType<DomainReports.ReportGenerationFailedEvent, AppReports.ReportGenerationFailedEventDto>()
            .Ignore(dest => dest.LastModifiedBy)
            .Ignore(dest => dest.IsScheduled);
        // EmailAddresses is produced by deserializing the event's EmailAddressesJson string with
        // DeserializeEmailAddresses, rather than by copying a member of the same name.
        config.ForType<DomainReports.ReportDeliverySucceededEvent, AppReports.ReportDeliverySucceededEventDto>()
            .Map(dest => dest.EmailAddresses,
                src => src.EmailAddressesJson.DeserializeEmailAddresses())
            .Ignore(dest => dest.LastModifiedBy)
            .Ignore(dest => dest.IsScheduled);
        // EmailAddresses is deserialized as for the success event. ErrorCode is not copied. It is
        // computed from the event's ErrorMessage by the static
        // ReportMappingConfig.MapDeliveryErrorCode, so the code depends only on that message.
        config.ForType<DomainReports.ReportDeliveryFailedEvent, AppReports.ReportDeliveryFailedEventDto>()
            .Map(dest => dest.EmailAddresses,
                src => src.EmailAddressesJson.DeserializeEmailAddresses())
            .Map(dest => dest.ErrorCode, 
                src => ReportMappingConfig.MapDeliveryErrorCode(src.ErrorMessage))
            .Ignore(dest => dest.LastModifiedBy)
            .Ignore(dest => dest.IsScheduled);
        // File downloads map by name. Like the other report events after the created one, they
        // exclude LastModifiedBy and IsScheduled.
        config.ForType<DomainReports.ReportFileDownloadedEvent, AppReports.ReportFileDownloadedEventDto>()
            .Ignore(dest => dest.LastModifiedBy)
            .Ignore(dest => dest.IsScheduled);
    }
}
