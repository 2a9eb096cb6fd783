/*
 * A base EF Core context that applies shared conventions and audit rules. At model build, it
 * closes the generic ConfigureEntity over each entity type through reflection, and that method
 * runs the shared configuration for IEntity types. Before each save, it goes through tracked
 * entries to stamp creation and update audit fields from the call context. It also turns deletes
 * of ISoftDelete entities into updates that set the flag.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Microsoft.EntityFrameworkCore;
using System.Reflection;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;

public abstract class BaseDbContext<TDbContext> : DbContext
    where TDbContext : DbContext
{
    private readonly CallContext _callContext;
    /// <summary>
    /// Holds the open generic ConfigureEntity method, looked up once per context instance and
    /// closed per entity type in OnModelCreating.
    /// </summary>
    private readonly MethodInfo? _configureEntity;

    protected BaseDbContext(DbContextOptions<TDbContext> options, CallContext callContext) : base(options)
    {
        _callContext = callContext;

        // NonPublic | Instance is needed because ConfigureEntity is a private instance method.
        _configureEntity = typeof(BaseDbContext<TDbContext>)
            .GetMethod(nameof(ConfigureEntity), BindingFlags.Instance | BindingFlags.NonPublic);
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        builder.AddCommandsTableMapping();

        foreach (var mutableEntityType in builder.Model.GetEntityTypes())
        {
            // Reflection is used because the CLR type is known only at runtime. For example, an
            // Order entity results in a call to ConfigureEntity<Order>.
            _configureEntity?.MakeGenericMethod(mutableEntityType.ClrType)
                .Invoke(this, [builder, mutableEntityType]);
        }
    }

    public override async Task<int> SaveChangesAsync(
        bool acceptAllChangesOnSuccess,
        CancellationToken cancellationToken = default)
    {
        // Audit values are set before the base save, so they go out in the same database write.
        OnBeforeSaveChanges();
        return await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }

    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        OnBeforeSaveChanges();
        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    private void ConfigureEntity<TEntity>(
        ModelBuilder modelBuilder,
        IMutableEntityType mutableEntityType)
        where TEntity : class
    {
        // Owned types are skipped and are not configured as standalone entities.
        if (mutableEntityType.IsOwned())
        {
            return;
        }

        if (!typeof(IEntity).IsAssignableFrom(typeof(TEntity)))
        {
            return;
        }

        modelBuilder.Entity<TEntity>().Configure<TEntity>();
    }

    private void OnBeforeSaveChanges()
    {
        // The entries are copied to a list first, because SetSoftDeleted changes entry states
        // while the loop is still running.
        var entries = ChangeTracker.Entries().ToList();
        foreach (var entityEntry in entries)
        {
            switch (entityEntry.State)
            {
                case EntityState.Added:
                    SetCreationAudit(entityEntry);
                    break;
                case EntityState.Modified:
                    SetUpdateAudit(entityEntry);
                    break;
                case EntityState.Deleted:
                    // A deleted entity that does not implement ISoftDelete is still physically
                    // deleted.
                    SetSoftDeleted(entityEntry);
                    break;
            }
        }
    }

    private void SetCreationAudit(EntityEntry entityEntry)
    {
        if (entityEntry.Entity is not ICreationAudited creationAudited)
        {
            return;
        }

        // CreatedBy is taken from the current call context's UserId, and the time is stored in
        // UTC.
        Entry(creationAudited).Property(x => x.CreatedBy).CurrentValue = _callContext.UserId;
        Entry(creationAudited).Property(x => x.CreatedDate).CurrentValue = DateTime.UtcNow;
    }

    private void SetUpdateAudit(EntityEntry entityEntry)
    {
        if (entityEntry.Entity is not IUpdateAudited updateAudited)
        {
            return;
        }

        Entry(updateAudited).Property(x => x.UpdatedBy).CurrentValue = _callContext.UserId;
        Entry(updateAudited).Property(x => x.UpdatedDate).CurrentValue = DateTime.UtcNow;
    }

    private void SetSoftDeleted(EntityEntry entityEntry)
    {
        if (entityEntry.Entity is not ISoftDelete softDelete)
        {
            return;
        }

        // Resetting the entry to Unchanged cancels the DELETE. Setting SoftDeleted afterwards
        // marks that property as modified, so the row is updated instead of removed.
        entityEntry.State = EntityState.Unchanged;
        Entry(softDelete).Property(x => x.SoftDeleted).CurrentValue = true;
        // The update audit is applied only if the entity also implements IUpdateAudited.
        SetUpdateAudit(entityEntry);
    }
}
