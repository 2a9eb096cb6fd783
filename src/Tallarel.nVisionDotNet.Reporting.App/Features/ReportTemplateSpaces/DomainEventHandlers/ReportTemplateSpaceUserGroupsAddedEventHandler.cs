/*
 * Handles the user-groups-added event for a report template space. It looks up the names of the
 * added groups and stores them on the event as one comma-separated string, then writes the event
 * to the event log.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.DomainEventHandlers;

public class ReportTemplateSpaceUserGroupsAddedEventHandler : IDomainEventHandler<ReportTemplateSpaceUserGroupsAddedEvent>
{
    private readonly IEventLogService _eventLogService;
    private readonly INVisionDbContext _dbContext;

    public ReportTemplateSpaceUserGroupsAddedEventHandler(IEventLogService eventLogService, INVisionDbContext dbContext)
    {
        _eventLogService = eventLogService;
        _dbContext = dbContext;
    }

    public async Task Handle(ReportTemplateSpaceUserGroupsAddedEvent notification, CancellationToken cancellationToken)
    {
        // Resolve user group names for the event log
        var userGroupNames = await _dbContext.UserGroups
            .Where(x => notification.UserGroupIds.Contains(x.Id))
            .Select(x => x.Name)
            .ToListAsync(cancellationToken);

        // Must run before AddAsync, or the log entry lacks the names. Ids with no matching group
        // are dropped, and no match gives an empty string. Names appear in the order the database
        // returns them, since there is no OrderBy.
        notification.UserGroupNames = string.Join(", ", userGroupNames);

        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
