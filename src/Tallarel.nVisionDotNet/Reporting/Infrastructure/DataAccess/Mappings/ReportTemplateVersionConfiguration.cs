/*
 * Maps stored report template versions, each holding its layout bytes and a number that the unique
 * index keeps distinct within one template.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

public class ReportTemplateVersionConfiguration : IEntityTypeConfiguration<ReportTemplateVersion>
{
    public void Configure(EntityTypeBuilder<ReportTemplateVersion> builder)
    {
        // Base entity
        builder.Property(x => x.Id).HasColumnOrder(0).ValueGeneratedNever();
        builder.Property(x => x.CreatedDate).HasColumnOrder(1);
        builder.Property(x => x.CreatedBy).HasColumnOrder(2);

        builder.Property(x => x.ReportTemplateId).HasColumnOrder(3).IsRequired();
        builder.Property(x => x.Number).HasColumnOrder(4).IsRequired();
        // The comparer treats two arrays as equal only when they are the same instance, and it
        // keeps that same array as its snapshot. Change tracking therefore sees a new layout only
        // when a new array is assigned, not when bytes are changed in place.
        builder.Property(x => x.LayoutData).HasColumnOrder(5).IsRequired()
            .Metadata.SetValueComparer(new ValueComparer<byte[]>(
                (obj, otherObj) => Object.ReferenceEquals(obj, otherObj),
                obj => obj.GetHashCode(),
                obj => obj));

        builder.HasIndex(x => new { x.ReportTemplateId, x.Number }).IsUnique();
    }
}
