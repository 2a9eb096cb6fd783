/*
 * Converts reporting domain events for report template folders, templates and template spaces into
 * the DTO types used for event logs, through AutoMapper. One map between the two interfaces is the
 * shared base. Each concrete event gets its own map that names that base with IncludeBase, so
 * settings shared by the base apply to every event. An event held only as IReportingDomainEvent is
 * also mapped by its runtime type to the matching concrete DTO.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateSpaces;
using AutoMapper;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.EventLogs;

public class DomainEventMappingProfile : Profile
{
    public DomainEventMappingProfile()
    {
        // Null collections in a source event stay null in the DTO instead of becoming empty
        // collections, so a log can tell a missing list apart from an empty one.
        AllowNullCollections = true;

        // The base map has no member rules of its own, so members are matched by name; a rule
        // added here reaches every event map below.
        CreateMap<IReportingDomainEvent, IDomainEventDto>();

        // IncludeBase also ties this map to the base for polymorphic mapping. A new event type
        // needs its own line like this one, or it will not get its concrete DTO when mapped
        // through the interface.
        CreateMap<ReportTemplateFolderCreatedEvent, ReportTemplateFolderCreatedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateFolderDeletedEvent, ReportTemplateFolderDeletedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateFolderMovedEvent, ReportTemplateFolderMovedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateFolderNameChangedEvent, ReportTemplateFolderNameChangedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();

        // Template events use the same pattern: one map per event, each tied to the shared base.
        CreateMap<ReportTemplateCreatedEvent, ReportTemplateCreatedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateDeletedEvent, ReportTemplateDeletedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateDescriptionChangedEvent, ReportTemplateDescriptionChangedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateExportedEvent, ReportTemplateExportedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateGeneratedEvent, ReportTemplateGeneratedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateLayoutChangedEvent, ReportTemplateLayoutChangedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateMovedEvent, ReportTemplateMovedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateNameChangedEvent, ReportTemplateNameChangedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateRestoredEvent, ReportTemplateRestoredEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();

        // Template space events use the same pattern, including the user group and visibility
        // changes.
        CreateMap<ReportTemplateSpaceCreatedEvent, ReportTemplateSpaceCreatedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateSpaceDeletedEvent, ReportTemplateSpaceDeletedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateSpaceNameChangedEvent, ReportTemplateSpaceNameChangedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateSpaceUserGroupsAddedEvent, ReportTemplateSpaceUserGroupsAddedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateSpaceUserGroupsRemovedEvent, ReportTemplateSpaceUserGroupsRemovedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
        CreateMap<ReportTemplateSpaceVisibilityChangedEvent, ReportTemplateSpaceVisibilityChangedEventDto>().IncludeBase<IReportingDomainEvent, IDomainEventDto>();
    }
}
