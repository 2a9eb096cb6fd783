/*
 * Maps Script with its category, its versions, its execution results and an optional link to the
 * published version, all keyed off the script's own caller-supplied Id.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class ScriptConfiguration : IEntityTypeConfiguration<Script>
{
    public void Configure(EntityTypeBuilder<Script> builder)
    {
        builder.Property(x => x.Id).ValueGeneratedNever();
        builder.Property(x => x.Name).IsRequired().HasMaxLength(256);
        builder.Property(x => x.Description).HasMaxLength(2000);
        builder.Property(x => x.OneTimeScript).HasDefaultValue(false);
        
        // Restrict blocks deleting a category that still holds scripts.
        builder
            .HasOne(x => x.Category)
            .WithMany(c => c.Scripts)
            .HasForeignKey(x => x.CategoryId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Restrict);

        // The composite key (Id, PublishedVersionNumber) matches the ScriptVersion key
        // (OwnerScriptId, Number), so the published version is always one of this script's own
        // versions; the link is optional, so a script can exist with nothing published.
        builder
            .HasOne(x => x.PublishedVersion)
            .WithMany()
            .HasForeignKey(x => new { x.Id, x.PublishedVersionNumber })
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        // Deleting a script deletes its versions with it, and the next mapping does the same for
        // its execution results.
        builder
            .HasMany(x => x.Versions)
            .WithOne(v => v.OwnerScript)
            .HasForeignKey(v => v.OwnerScriptId)
            .OnDelete(DeleteBehavior.Cascade);

        builder
            .HasMany(x => x.ExecutionResults)
            .WithOne()
            .HasForeignKey(v => v.ScriptId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasIndex(x => x.SoftDeleted);
        builder.HasIndex(x => x.Name);
    }
}
