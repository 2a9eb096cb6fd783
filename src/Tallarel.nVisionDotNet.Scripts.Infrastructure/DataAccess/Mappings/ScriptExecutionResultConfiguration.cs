/*
 * Configures ScriptExecutionResult: each result belongs to one script version and may point to a
 * log row, is indexed for date and group lookups, and is left out of queries once its script is
 * soft-deleted.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class ScriptExecutionResultConfiguration : IEntityTypeConfiguration<ScriptExecutionResult>
{
    public void Configure(EntityTypeBuilder<ScriptExecutionResult> builder)
    {
        builder.Property(x => x.Id).ValueGeneratedNever();
        builder.Property(x => x.ExecutionGroupId).IsRequired();

        // (ScriptId, ScriptVersionNumber) matches the ScriptVersion composite key; deleting that
        // version deletes its results.
        builder
            .HasOne(c => c.ScriptVersion)
            .WithMany()
            .HasForeignKey(x => new { x.ScriptId, x.ScriptVersionNumber })
            .IsRequired()
            .OnDelete(DeleteBehavior.Cascade);

        builder
            .HasOne(c => c.NVisionLog)
            .WithMany()
            .HasForeignKey(x => x.NVisionLogId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.NoAction);

        builder.HasIndex(x => x.CreatedDate);
        builder.HasIndex(e => new {e.HideFromList, e.ExecutionGroupId});
        builder.HasIndex(e => e.ExecutionGroupId);
        
        // Queries skip results of soft-deleted scripts unless IgnoreQueryFilters is called.
        builder
            .HasQueryFilter(x => 
                !x.ScriptVersion.OwnerScript.SoftDeleted);
    }
}
