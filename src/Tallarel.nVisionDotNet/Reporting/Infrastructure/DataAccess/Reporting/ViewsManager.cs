/*
 * Brings the database's reporting views up to the configured version, once per version.
 * MigrateAsync checks the history table for ViewsCurrentVersion and returns early if that version
 * is found. Otherwise it makes sure the report schema exists, drops every view in ReportView.All
 * in reverse order, then recreates each one in forward order from a SQL resource named after the
 * view. Last, it records the version. Failures in schema or view creation are logged and rethrown;
 * failures in dropping are only logged.
 */
using System.Text.RegularExpressions;
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Common.Infrastructure.Settings;
using Tallarel.nVisionDotNet.Reporting.App.Settings;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;

internal sealed class ViewsManager : IViewsManager
{
    private readonly PostgreSqlSettings _postgreSqlSettings;
    private readonly ILogger<ViewsManager> _logger;
    private readonly NVisionDbContext _dbContext;
    private readonly ReportingSettings _reportingSettings;

    public ViewsManager(
        IOptions<PostgreSqlSettings> postgreSqlSettings,
        ILogger<ViewsManager> logger,
        NVisionDbContext dbContext,
        IOptions<ReportingSettings> reportingSettings)
    {
        _postgreSqlSettings = postgreSqlSettings.Value;
        _logger = logger;
        _dbContext = dbContext;
        _reportingSettings = reportingSettings.Value;
    }

    public async Task<bool> CurrentMigrationExistsAsync(CancellationToken cancellationToken = default)
    {
        // Only an exact match on the configured version counts, so any change to
        // ViewsCurrentVersion triggers a full rebuild.
        return await _dbContext.ViewsMigrationsHistory.AnyAsync(x => x.Version == _reportingSettings.ViewsCurrentVersion,
            cancellationToken);
    }

    public async Task MigrateAsync(CancellationToken cancellationToken = default)
    {
        // When this version is already recorded, reruns do nothing, leaving the schema and views
        // untouched.
        if (await CurrentMigrationExistsAsync(cancellationToken))
        {
            return;
        }

        await CreateSchemeIfNotExistsAsync(cancellationToken);

        // Dropping in reverse list order and creating in forward order lets a view rely on views
        // listed before it.
        foreach (var item in ReportView.All.Reverse())
        {
            await DropViewAsync(item.Name, cancellationToken);
        }

        foreach (var item in ReportView.All)
        {
            await CreateOrReplaceViewAsync(item.Name, cancellationToken);
        }

        // This row is written only after every view was created; a failed creation rethrows first,
        // so nothing is recorded and the next run retries.
        await _dbContext.ViewsMigrationsHistory.AddAsync(new ViewsMigrationsHistory(_reportingSettings.ViewsCurrentVersion), cancellationToken);
        await _dbContext.SaveChangesAsync(cancellationToken);
    }

    private async Task CreateSchemeIfNotExistsAsync(CancellationToken cancellationToken)
    {
        // If the key is missing, GetValueOrDefault gives null, which the next check rejects.
        var username = _postgreSqlSettings.NVisionReport.GetValueOrDefault("Username");

        if (string.IsNullOrWhiteSpace(username))
        {
            throw new Exception("An exception occurred while creating schema: report. Username is null or empty.");
        }

        try
        {
            // The name is placed inside the SQL text, so it must be 1 to 30 letters, digits or
            // underscores. For example, "report_reader" passes and "a b" throws. This check sits
            // inside the try, so its failure is logged before the rethrow.
            if (!Regex.IsMatch(username, "^[A-Za-z0-9_]{1,30}$"))
            {
                throw new Exception("Invalid username for report schema.");
            }

            // The DO block creates the schema and grants only when the schema is missing; an
            // existing schema gets no new grants.
            string sql = $"""
                          DO $$
                                      BEGIN
                                          if not exists(select schema_name from information_schema.schemata where schema_name = 'report')
                                          then
                                              create schema if not exists report;
                                              grant usage on schema report to "{username}";
                                              alter default privileges in schema report grant select on tables to "{username}";
                                          end if;
                                      END
                                      $$;
                          """;

            await _dbContext.Database.ExecuteSqlRawAsync(sql, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "An exception occurred while creating schema: report.");
            throw;
        }
    }

    private async Task CreateOrReplaceViewAsync(string viewName, CancellationToken cancellationToken)
    {
        try
        {
            // For a view named X, the resource "Views.X.sql" is read and run unchanged.
            var template = ResourceReader.Read(typeof(ViewsManager), "Views." + viewName + ".sql");

            await _dbContext.Database.ExecuteSqlRawAsync(template, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "An exception occurred while creating or replacing view: {ViewName}.", viewName);
            throw;
        }
    }

    private async Task DropViewAsync(string viewName, CancellationToken cancellationToken)
    {
        try
        {
            // IF EXISTS lets the first migration, before any view exists, pass without error.
            var template = "DROP VIEW IF EXISTS report." + viewName + ";";

            await _dbContext.Database.ExecuteSqlRawAsync(template, cancellationToken);
        }
        catch (Exception exception)
        {
            // There is no rethrow: a failed drop is logged and the migration continues to the
            // creation step.
            _logger.LogError(exception, "An exception occurred while drop view: {ViewName}.", viewName);
        }
    }
}
