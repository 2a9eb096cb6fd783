/*
 * Answers a paged event-log query. It builds a filtered EF Core query over event logs, projects
 * and sorts it, and fetches one page. Each row's stored type and data is then turned into a domain
 * event and its DTO. Next it gathers user ids from row creators and from the LastModifiedBy of
 * report lifecycle events, loads those users in one query, and finds which report entities on the
 * page are scheduled. Mapping must finish before these lookups, because both read the deserialized
 * events, and their results fill the DTOs before each row is wrapped in an EventLogDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.Reports.Events;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.EventLogs.Queries.GetEventLogs;

public class
    GetEventLogsQueryHandler : IQueryHandler<GetEventLogsQuery, PageResult<EventLogDto>>
{
    private readonly INVisionDbContext _dbContext;
    private readonly IEventLogDomainService _eventLogDomainService;
    private readonly IMapper _mapper;
    private readonly IReportScheduleMapService _reportScheduleMapService;

    public GetEventLogsQueryHandler(INVisionDbContext dbContext, IEventLogDomainService eventLogDomainService, IMapper mapper,
        IReportScheduleMapService reportScheduleMapService)
    {
        _dbContext = dbContext;
        _eventLogDomainService = eventLogDomainService;
        _mapper = mapper;
        _reportScheduleMapService = reportScheduleMapService;
    }

    public async Task<PageResult<EventLogDto>> Handle(GetEventLogsQuery query, CancellationToken cancellationToken)
    {
        // Each filter below adds another Where to this query, so all supplied criteria must hold
        // together.
        var q = _dbContext.EventLogs.AsQueryable();

        // The name search first finds users whose full name or user name contains the term,
        // ignoring case ("ann" matches "Joanne"), then keeps logs created by those ids. A null
        // CreatedBy is compared as 0, so creatorless rows match only if a user with id 0 was
        // found.
        if (!string.IsNullOrWhiteSpace(query.CreatedByName))
        {
            var searchTerm = query.CreatedByName.ToLower();
            var searchedUserIds = await _dbContext.Users
                .Where(x => (x.FullName != null && x.FullName.ToLower().Contains(searchTerm)) ||
                            (x.UserName != null && x.UserName.ToLower().Contains(searchTerm)))
                .Select(x => x.Id).ToListAsync(cancellationToken);
            q = q.Where(x => searchedUserIds.Contains(x.CreatedBy ?? 0));
        }

        if (query.CreatedBy is not null) q = q.Where(x => x.CreatedBy == query.CreatedBy);
        // System true keeps only rows with no creator and false only rows with one, so System true
        // combined with a CreatedBy value yields an empty page.
        if (query.System is not null) q = query.System.Value ? q.Where(x => x.CreatedBy == null) : q.Where(x => x.CreatedBy != null);

        if (query.Name is not null) q = q.Where(x => x.Name == query.Name);
        // Both date bounds are inclusive.
        if (query.CreatedDateFrom is not null) q = q.Where(x => x.CreatedDate >= query.CreatedDateFrom);
        if (query.CreatedDateTo is not null) q = q.Where(x => x.CreatedDate <= query.CreatedDateTo);
        if (query.EntityId is not null) q = q.Where(x => x.EntityId == query.EntityId);
        if (query.EntityType is not null) q = q.Where(x => x.EntityType == query.EntityType);

        if (!string.IsNullOrWhiteSpace(query.EntityName))
        {
            var entityName = query.EntityName.ToLower();
            q = q.Where(x => x.EntityName != null && x.EntityName.ToLower().Contains(entityName));
        }

        // The projection reads only the listed columns before sorting and paging; "CreatedDate-"
        // is used when the query gives no sort string.
        var page = await q
            .Select(e => new
            {
                e.Id,
                e.CreatedDate,
                e.CreatedBy,
                e.Name,
                e.Type,
                e.EntityType,
                e.EntityId,
                e.EntityName,
                e.Data
            })
            .ApplySorting(query.Sort ?? "CreatedDate-")
            .ToPagesAsync(query.PageNumber, query.PageSize, cancellationToken);

        // Pairs are kept in the same order as page.Items, because later steps match them up by
        // position with Zip.
        var pairs = new List<(object Dto, IReportingDomainEvent? Domain)>(page.Items.Count);
        foreach (var item in page.Items)
            pairs.Add(await MapAsync(item.Type, item.Data, cancellationToken));

        // This sequence is deferred and is only enumerated inside the users query below; Distinct
        // avoids duplicate ids in the IN list.
        var userIds = page.Items
            .Select(x => x.CreatedBy)
            .Where(id => id != null)
            .Select(id => id!.Value)
            .Concat(pairs.Select(x => GetLastModifiedByUserId(x.Domain)).Where(id => id != null).Select(id => id!.Value))
            .Distinct();
        var users = await _dbContext.Users.Where(u => userIds.Contains(u.Id)).ToListAsync(cancellationToken);
        // Only rows whose event is a report lifecycle event contribute their EntityId as a report
        // id to check.
        var reportIds = pairs
            .Zip(page.Items, (p, item) => (item.EntityId, p.Domain))
            .Where(x => IsReportLifecycleEvent(x.Domain))
            .Select(x => x.EntityId)
            .Distinct()
            .ToList();
        // The database query is skipped when the page has no lifecycle events. IgnoreQueryFilters
        // lets reports hidden by the context's global filters still count as scheduled.
        var scheduledReportIds = reportIds.Count == 0
            ? new List<Guid>()
            : await _dbContext.Reports.IgnoreQueryFilters()
                .Where(r => reportIds.Contains(r.Id) && r.Trigger == ReportTrigger.Scheduled)
                .Select(r => r.Id).ToListAsync(cancellationToken);

        var items = new List<EventLogDto>(page.Items.Count);
        foreach (var (eventLog, mapped) in page.Items.Zip(pairs))
        {
            // dto is null when deserialization failed; the assign helpers then match no case, and
            // Data stays null.
            var (dto, domainEvent) = mapped;
            AssignLastModifiedBy(dto, domainEvent, users);
            AssignIsScheduled(dto, domainEvent, eventLog.EntityId, scheduledReportIds);

            items.Add(new EventLogDto
            {
                Id = eventLog.Id,
                CreatedDate = eventLog.CreatedDate,
                CreatedBy = users.FirstOrDefault(x => x.Id == eventLog.CreatedBy) is { } user
                    ? _mapper.Map<UserDto>(user)
                    : null,
                Name = eventLog.Name,
                EntityType = eventLog.EntityType,
                EntityId = eventLog.EntityId,
                EntityName = eventLog.EntityName,
                Data = dto
            });
        }

        return new PageResult<EventLogDto>(page.PageNumber, page.PageSize, page.TotalCount, items);
    }

    /// <summary>
    /// Deserializes the stored payload through the domain service and returns (null, null) when
    /// that yields nothing. Otherwise Mapster maps the event to its DTO. For schedule-created,
    /// recipients-added and recipients-removed events, the recipient JSON is expanded through the
    /// schedule map service. For schedule-deleted events, the creator is resolved with its own
    /// database query.
    /// </summary>
    private async Task<(object Dto, IReportingDomainEvent? Domain)> MapAsync(string type, string data,
        CancellationToken cancellationToken)
    {
        var domainEvent = _eventLogDomainService.Deserialize(type, data);
        if (domainEvent is null) return (null!, null);

        var dto = _mapper.Map<IReportingDomainEvent, IDomainEventDto>(domainEvent);

        switch (dto)
        {
            case ReportScheduleCreatedEventDto createdDto when domainEvent is ReportScheduleCreatedEvent e:
                createdDto.Recipients = await _reportScheduleMapService.DeserializeRecipientAsync(e.RecipientsJson, cancellationToken);
                break;
            case ReportScheduleRecipientsAddedEventDto addedDto when domainEvent is ReportScheduleRecipientsAddedEvent e:
                addedDto.AddedRecipients = await _reportScheduleMapService.DeserializeRecipientAsync(e.AddedRecipientsJson, cancellationToken);
                break;
            case ReportScheduleRecipientsRemovedEventDto removedDto when domainEvent is ReportScheduleRecipientsRemovedEvent e:
                removedDto.RemovedRecipients = await _reportScheduleMapService.DeserializeRecipientAsync(e.RemovedRecipientsJson, cancellationToken);
                break;
            case ReportScheduleDeletedEventDto deletedDto when domainEvent is ReportScheduleDeletedEvent reportScheduleDeletedEvent:
                deletedDto.CreatedBy = await ResolveUserAsync(reportScheduleDeletedEvent.CreatedBy, cancellationToken);
                break;
        }

        return (dto, domainEvent);
    }

    /// <summary>
    /// Covers the six report lifecycle event types; any other event, or null, gives null, so no
    /// user is requested for it.
    /// </summary>
    private static int? GetLastModifiedByUserId(IReportingDomainEvent? domainEvent)
    {
        return domainEvent switch
        {
            ReportGenerationStartedEvent e => e.LastModifiedBy,
            ReportGenerationSucceededEvent e => e.LastModifiedBy,
            ReportGenerationFailedEvent e => e.LastModifiedBy,
            ReportDeliverySucceededEvent e => e.LastModifiedBy,
            ReportDeliveryFailedEvent e => e.LastModifiedBy,
            ReportFileDownloadedEvent e => e.LastModifiedBy,
            _ => null
        };
    }

    /// <summary>
    /// Looks the user up in the preloaded list instead of querying again. A user who is missing or
    /// marked Deleted leaves LastModifiedBy set to null. Only the six lifecycle DTO types are
    /// written; any other DTO is left unchanged.
    /// </summary>
    private void AssignLastModifiedBy(object dto, IReportingDomainEvent? domainEvent, IReadOnlyCollection<User> users)
    {
        int? userId = GetLastModifiedByUserId(domainEvent);
        if (userId is null) return;

        var user = users.FirstOrDefault(x => x.Id == userId);
        var userDto = user is null || user.Deleted ? null : _mapper.Map<UserDto>(user);

        switch (dto)
        {
            case ReportGenerationStartedEventDto e:
                e.LastModifiedBy = userDto;
                break;
            case ReportGenerationSucceededEventDto e:
                e.LastModifiedBy = userDto;
                break;
            case ReportGenerationFailedEventDto e:
                e.LastModifiedBy = userDto;
                break;
            case ReportDeliverySucceededEventDto e:
                e.LastModifiedBy = userDto;
                break;
            case ReportDeliveryFailedEventDto e:
                e.LastModifiedBy = userDto;
                break;
            case ReportFileDownloadedEventDto e:
                e.LastModifiedBy = userDto;
                break;
        }
    }

    /// <summary>
    /// Lists the same six event types as GetLastModifiedByUserId; the report-id collection and
    /// AssignIsScheduled both depend on this check.
    /// </summary>
    private static bool IsReportLifecycleEvent(IReportingDomainEvent? domainEvent)
    {
        return domainEvent is
            ReportGenerationStartedEvent or
            ReportGenerationSucceededEvent or
            ReportGenerationFailedEvent or
            ReportDeliverySucceededEvent or
            ReportDeliveryFailedEvent or
            ReportFileDownloadedEvent;
    }

    /// <summary>
    /// Sets IsScheduled from whether the row's entity id is in the scheduled list. For example, a
    /// generation-failed event for a report missing from that list, or for a report that is not
    /// scheduled, gets false. Non-lifecycle events are left untouched.
    /// </summary>
    private static void AssignIsScheduled(object dto, IReportingDomainEvent? domainEvent, Guid entityId,
        IReadOnlyCollection<Guid> scheduledReportIds)
    {
        if (!IsReportLifecycleEvent(domainEvent)) return;

        var isScheduled = scheduledReportIds.Contains(entityId);

        switch (dto)
        {
            case ReportGenerationStartedEventDto e:
                e.IsScheduled = isScheduled;
                break;
            case ReportGenerationSucceededEventDto e:
                e.IsScheduled = isScheduled;
                break;
            case ReportGenerationFailedEventDto e:
                e.IsScheduled = isScheduled;
                break;
            case ReportDeliverySucceededEventDto e:
                e.IsScheduled = isScheduled;
                break;
            case ReportDeliveryFailedEventDto e:
                e.IsScheduled = isScheduled;
                break;
            case ReportFileDownloadedEventDto e:
                e.IsScheduled = isScheduled;
                break;
        }
    }

    /// <summary>
    /// Runs one query per call, so each schedule-deleted row on a page costs a separate round trip;
    /// deleted or missing users resolve to null.
    /// </summary>
    private async Task<UserDto?> ResolveUserAsync(int? userId, CancellationToken cancellationToken)
    {
        if (userId is null) return null;

        var user = await _dbContext.Users.FirstOrDefaultAsync(x => x.Id == userId, cancellationToken);
        return user is null || user.Deleted ? null : _mapper.Map<UserDto>(user);
    }
}
