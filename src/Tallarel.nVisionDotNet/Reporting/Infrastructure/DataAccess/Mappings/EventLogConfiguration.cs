/*
 * Maps the event log entity to its table for Entity Framework Core. Configure fixes the column
 * order and marks the required columns. It caps the type, entity type, entity name and event name
 * columns at 1000 characters, stores the two enum properties as their member names, and adds five
 * single-column indexes for filtering by entity, type, date, creator and event name.
 */
using System;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class EventLogConfiguration : IEntityTypeConfiguration<EventLog>
{
    public void Configure(EntityTypeBuilder<EventLog> builder)
    {
        builder.Property(x => x.Id).HasColumnOrder(0);

        builder.Property(x => x.CreatedDate)
            .IsRequired()
            .HasColumnOrder(1);

        builder.Property(x => x.CreatedBy).HasColumnOrder(2);

        builder.Property(x => x.Type)
            .IsRequired()
            .HasMaxLength(1000)
            .HasColumnOrder(3);

        builder.Property(x => x.EntityType)
            .IsRequired()
            .HasMaxLength(1000)
            .HasColumnOrder(4)
            .HasConversion(v => v.ToString(), v => (EntityType)Enum.Parse(typeof(EntityType), v));

        builder.Property(x => x.EntityId)
            .IsRequired()
            .HasColumnOrder(5);

        builder.Property(x => x.EntityName)
            .HasMaxLength(1000)
            .HasColumnOrder(6);

        builder.Property(x => x.Data).HasColumnOrder(7);

        builder.Property(x => x.Name)
            .IsRequired()
            .HasMaxLength(1000)
            .HasColumnOrder(8)
            .HasConversion(v => v.ToString(), v => (EventName)Enum.Parse(typeof(EventName), v));

        builder.HasIndex(x => new { x.EntityId });
        builder.HasIndex(x => new { x.EntityType });
        builder.HasIndex(x => new { x.CreatedDate });
        builder.HasIndex(x => new { x.CreatedBy });
        builder.HasIndex(x => new { x.Name });
    }
}
