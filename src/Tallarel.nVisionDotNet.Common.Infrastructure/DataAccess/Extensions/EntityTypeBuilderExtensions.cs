/*
 * Configures shared EF Core mappings for an entity based on the marker interfaces its CLR type
 * implements. Configure runs four independent checks: creation audit, update audit, soft delete
 * and row version. An entity gets the mapping for every interface it implements.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;

internal static class EntityTypeBuilderExtensions
{
    public static void Configure<TEntity>(this EntityTypeBuilder<TEntity> builder)
        where TEntity : class
    {
        builder.TryConfigureCreationAudited();
        builder.TryConfigureUpdateAudited();
        builder.TryConfigureSoftDelete();
        builder.TryConfigureVersion();
    }

    private static void TryConfigureVersion<TEntity>(this EntityTypeBuilder<TEntity> builder)
        where TEntity : class
    {
        // IsRowVersion makes Version a concurrency token that the database regenerates on each
        // save. A stale Version value makes the update fail.
        if (!typeof(IVersionedEntity).IsAssignableFrom(builder.Metadata.ClrType))
        {
            return;
        }

        builder
            .Property(nameof(IVersionedEntity.Version))
            .IsRowVersion();
    }

    private static void TryConfigureSoftDelete<TEntity>(this EntityTypeBuilder<TEntity> builder)
        where TEntity : class
    {
        if (!typeof(ISoftDelete).IsAssignableFrom(builder.Metadata.ClrType))
        {
            return;
        }

        // The database defaults SoftDeleted to false, so rows inserted without the flag stay
        // visible.
        builder.Property(nameof(ISoftDelete.SoftDeleted))
            .IsRequired()
            .HasDefaultValue(false);

        // This global query filter hides soft-deleted rows from every query on the entity unless
        // query filters are ignored.
        builder.HasQueryFilter(entity => !((ISoftDelete)entity).SoftDeleted);
    }

    private static void TryConfigureUpdateAudited<TEntity>(this EntityTypeBuilder<TEntity> builder)
        where TEntity : class
    {
        if (!typeof(IUpdateAudited).IsAssignableFrom(builder.Metadata.ClrType))
        {
            return;
        }

        // These properties are only mapped, so UpdatedBy and UpdatedDate stay nullable or not
        // according to their CLR types.
        builder.Property(nameof(IUpdateAudited.UpdatedBy));
        builder.Property(nameof(IUpdateAudited.UpdatedDate));
    }

    private static void TryConfigureCreationAudited<TEntity>(this EntityTypeBuilder<TEntity> builder)
        where TEntity : class
    {
        if (!typeof(ICreationAudited).IsAssignableFrom(builder.Metadata.ClrType))
        {
            return;
        }

        builder.Property(nameof(ICreationAudited.CreatedBy));
        // Only CreatedDate is marked required, while CreatedBy keeps its CLR nullability.
        builder.Property(nameof(ICreationAudited.CreatedDate)).IsRequired();
    }
}
