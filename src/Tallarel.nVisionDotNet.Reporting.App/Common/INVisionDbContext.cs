/*
 * Exposes the Entity Framework Core context that the reporting services work against: a DbSet for
 * each stored entity type, from templates and reports to users and event logs, plus the Database
 * facade, the ChangeTracker and SaveChangesAsync. Callers query and stage changes through the
 * sets, and tracked changes are written only when SaveChangesAsync is awaited.
 */
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Domain.FavoriteReports;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Tallarel.nVisionDotNet.Reporting.App.Common
{
    /// <summary>
    /// Represents the context for nVision application related to reporting.
    /// </summary>
    public interface INVisionDbContext
    {
        DbSet<ReportTemplate> ReportTemplates { get; }

        DbSet<ReportTemplateVersion> ReportTemplateVersions { get; }

        DbSet<ReportTemplateFolder> ReportTemplateFolders { get; }

        DbSet<ReportTemplateSpace> ReportTemplateSpaces { get; }

        DbSet<ReportTemplateSpaceUserGroup> ReportTemplateSpaceUserGroups { get; }

        DbSet<ReportParameterSet> ReportParameterSets { get; }

        DbSet<ReportSchedule> ReportSchedules { get; }

        DbSet<Report> Reports { get; }

        DbSet<ReportFile> ReportFiles { get; }

        DbSet<FavoriteReport> FavoriteReports { get; }

        DbSet<SeedsHistory> SeedsHistory { get; }

        DbSet<EventLog> EventLogs { get; }

        DbSet<User> Users { get; }

        DbSet<UserGroup> UserGroups { get; }

        DbSet<UserAllGroup> UserAllGroups { get; }

        /// <summary>
        /// The facade gives access to transactions and raw SQL, which the DbSets do not offer.
        /// </summary>
        DatabaseFacade Database { get; }

        /// <summary>
        /// Lets callers inspect or detach tracked entries before or after a save.
        /// </summary>
        ChangeTracker ChangeTracker { get; }

        /// <summary>
        /// Writes every tracked change in one call and returns the number of state entries written.
        /// </summary>
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }
}
