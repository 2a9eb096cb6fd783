/*
 * Records each folder-renamed domain event in the event log as it arrives, passing the
 * cancellation token through to the log service.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using MediatR;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.DomainEventHandlers;

public class ReportTemplateFolderNameChangedEventHandler(
    IEventLogService eventLogService) : IDomainEventHandler<ReportTemplateFolderNameChangedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    /// <summary>
    /// The event is stored without any lookups, so it holds only the data set when the event was
    /// raised.
    /// </summary>
    public async Task Handle(
        ReportTemplateFolderNameChangedEvent notification,
        CancellationToken cancellationToken) =>
        await _eventLogService.AddAsync(notification, cancellationToken);
}
