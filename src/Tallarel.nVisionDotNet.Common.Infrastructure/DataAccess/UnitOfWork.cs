/*
 * Commits one module's database context and runs the messaging steps around the save in a fixed
 * order. Domain events are published and pending messages enqueued before the context is saved, so
 * any entities those steps add to the context go into the same save. After the save, the
 * pending-message manager is notified and then SavedChanges subscribers run.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.DomainEvents;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;

internal sealed class UnitOfWork<TDbContext> : IUnitOfWork
    where TDbContext : BaseDbContext<TDbContext>
{
    public event SavedChangesDelegate? SavedChanges;
    
    public async Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
    {
        // Both managers are resolved for the module of TDbContext on each call rather than held in
        // fields.
        var domainEventManager = _serviceProvider.GetRequiredServiceForModule<IDomainEventManager, TDbContext>();
        var pendingMessageManager = _serviceProvider.GetRequiredServiceForModule<IPendingMessageManager, TDbContext>();

        await domainEventManager.PublishEventsAsync(cancellationToken);
        await pendingMessageManager.EnqueueMessagesAsync(cancellationToken);

        // If the save throws, the notification and the SavedChanges event are skipped and the
        // exception propagates to the caller.
        var saveResult = await _dbContext.SaveChangesAsync(cancellationToken);
        await pendingMessageManager.NotifySavedChangesAsync();
        await SavedChanges.InvokeAsync(cancellationToken);
        
        return saveResult;
    }
    
    public UnitOfWork(TDbContext dbContext, IServiceProvider serviceProvider)
    {
        _dbContext = dbContext;
        _serviceProvider = serviceProvider;
    }

    private readonly TDbContext _dbContext;
    private readonly IServiceProvider _serviceProvider;
}
