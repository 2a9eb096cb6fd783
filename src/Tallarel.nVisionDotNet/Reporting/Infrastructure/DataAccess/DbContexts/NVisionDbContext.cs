/*
 * An EF Core context over reporting, template, scheduling, user and history entities, built on
 * BaseDbContext with the per-call CallContext. Model building places every table without an
 * explicit schema in "dotnet" and applies only configurations whose namespace lies under the
 * reporting namespace. Two relational warnings are suppressed when the context is configured.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Domain.FavoriteReports;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;

/// <summary>
/// Reporting database context. Mapping configurations are discovered from this assembly.
/// </summary>
public class NVisionDbContext(DbContextOptions<NVisionDbContext> options, CallContext callContext): BaseDbContext<NVisionDbContext>(options, callContext), INVisionDbContext
{
    /// <summary>
    /// Applies only where a mapping sets no schema; UserGroupConfiguration, for example, puts its
    /// table in "interoperability".
    /// </summary>
    public const string DefaultSchema = "dotnet";

    /// <summary>
    /// EF Core assigns these sets when the context is constructed; null! only silences
    /// nullable-reference warnings.
    /// </summary>
    public DbSet<ReportTemplate> ReportTemplates { get; set; } = null!;

    public DbSet<ReportTemplateVersion> ReportTemplateVersions { get; set; } = null!;

    public DbSet<ReportTemplateFolder> ReportTemplateFolders { get; set; } = null!;

    public DbSet<ReportTemplateSpace> ReportTemplateSpaces { get; set; } = null!;

    public DbSet<ReportTemplateSpaceUserGroup> ReportTemplateSpaceUserGroups { get; set; } = null!;

    public DbSet<ReportParameterSet> ReportParameterSets { get; set; } = null!;

    public DbSet<ReportSchedule> ReportSchedules { get; set; } = null!;

    public DbSet<Report> Reports { get; set; } = null!;

    public DbSet<ReportFile> ReportFiles { get; set; } = null!;

    public DbSet<FavoriteReport> FavoriteReports { get; set; } = null!;

    /// <summary>
    /// The seeds and views history sets back the bookkeeping of which seeds and view migrations
    /// have already run.
    /// </summary>
    public DbSet<SeedsHistory> SeedsHistory { get; set; } = null!;

    public DbSet<ViewsMigrationsHistory> ViewsMigrationsHistory { get; set; } = null!;

    public DbSet<EventLog> EventLogs { get; set; } = null!;

    public DbSet<User> Users { get; set; } = null!;

    public DbSet<UserGroup> UserGroups { get; set; } = null!;

    public DbSet<UserAllGroup> UserAllGroups { get; set; } = null!;

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The base model is built first, so the schema and assembly configurations below can
        // override its conventions.
        base.OnModelCreating(builder);

        builder.HasDefaultSchema(DefaultSchema);

        // The trailing dot admits, for example,
        // "Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings" but not the bare
        // "Tallarel.nVisionDotNet.Reporting" namespace; a type with no namespace yields null,
        // which compares false and is skipped.
        builder.ApplyConfigurationsFromAssembly(typeof(NVisionDbContext).Assembly, t => t.Namespace?.StartsWith("Tallarel.nVisionDotNet.Reporting.") == true);
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Base configuration runs first so these warning settings add to it rather than being
        // replaced.
        base.OnConfiguring(optionsBuilder);

        // ColumnOrderIgnoredWarning is ignored because mappings such as
        // ViewsMigrationsHistoryConfiguration set HasColumnOrder, which the provider can ignore
        // when altering existing tables.
        optionsBuilder.ConfigureWarnings(warnings =>
            warnings.Ignore(RelationalEventId.ColumnOrderIgnoredWarning)
                // The model snapshot was written by an older EF Core, which only logged pending model changes.
                .Ignore(RelationalEventId.PendingModelChangesWarning));
    }
}
