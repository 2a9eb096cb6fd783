/*
 * Accepts reporting domain events through AddAsync; SaveAsync is the separate step that persists
 * what was added.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs
{
    public interface IEventLogService
    {
        Task AddAsync(IReportingDomainEvent domainEvent, CancellationToken cancellationToken = default);

        Task<int> SaveAsync(CancellationToken cancellationToken = default);
    }
}
