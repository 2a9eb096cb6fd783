/*
 * Records each folder-created domain event in the event log as it arrives, passing the
 * cancellation token through to the log service.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using MediatR;


namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.DomainEventHandlers;

public class ReportTemplateFolderCreatedEventHandler(
    IEventLogService eventLogService) : IDomainEventHandler<ReportTemplateFolderCreatedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    /// <summary>
    /// The event object goes to the log service without any added data, unlike the moved-event
    /// handler, which first fills in names.
    /// </summary>
    public async Task Handle(
        ReportTemplateFolderCreatedEvent notification,
        CancellationToken cancellationToken) =>
        await _eventLogService.AddAsync(notification, cancellationToken);
}
