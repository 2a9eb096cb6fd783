/*
 * Stores domain events as event log entries stamped with the current call's user id. AddAsync only
 * stages an entry in the database context; nothing is written until SaveAsync commits every
 * pending change in that context and returns the count written.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

public class EventLogService(INVisionDbContext dbContext, CallContext callContext) : IEventLogService
{
    public async Task AddAsync(IReportingDomainEvent domainEvent, CancellationToken cancellationToken = default)
    {
        await dbContext.EventLogs.AddAsync(EventLog.Create(domainEvent, callContext.UserId), cancellationToken);
    }

    public async Task<int> SaveAsync(CancellationToken cancellationToken = default)
    {
        return await dbContext.SaveChangesAsync(cancellationToken);
    }
}
