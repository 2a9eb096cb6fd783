/*
 * Brings the interoperability schema up to date in a database where another application may
 * already have created tables and tracked them in its own history table. When the interoperability
 * schema is missing, or has no such foreign history table, EF Core's ordinary migration runs.
 * Otherwise the foreign history must contain its expected last migration. If EF's own history
 * table is missing, it is created and seeded with an initial migration id, so EF counts that
 * migration as applied and runs only later ones. The local functions inside MigrateAsync share the
 * connection and EF services fetched at its start.
 */
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Migrators
{
    /// <summary>
    /// Performs migration within mixed installation scenario containing both nVision web
    /// and nVision .Net modules.
    /// </summary>
    public class HybridInteroperabilityMigrator
    {
        /// <summary>
        /// Supplies the model, the connection and the EF services that every step below relies on.
        /// </summary>
        private readonly InteroperabilityDbContext _dbContext;
        /// <summary>
        /// Name of the other application's history table, looked up in the interoperability schema.
        /// </summary>
        private const string NVisionWebMigrationHistoryTableName = "__MigrationHistory";
        /// <summary>
        /// Migration id that must appear in the foreign history table before any EF migration is
        /// applied on top of that schema.
        /// </summary>
        private const string NVisionWebLastMigrationName = "202411051125116_AdditionalEmailAddresses";
        /// <summary>
        /// Id written as the first row of EF's history table so EF treats that migration as already
        /// run.
        /// </summary>
        private const string NVisionNotNetInitialMigrationName = "20250505162618_NVisionWebInitial";

        public HybridInteroperabilityMigrator(InteroperabilityDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Performs a necessary migration.
        /// </summary>
        /// <returns>A task that represents the asynchronous migration operation.</returns>
        /// <exception cref="InvalidOperationException"><para>If migration cannot be performed due to presence of
        /// some unusual database structures.</para></exception>
        /// <exception cref="ObjectDisposedException">
        /// The object has been disposed.
        /// </exception>
        public async Task MigrateAsync(CancellationToken cancellationToken = default)
        {
            // EF's internal services are fetched so the history table can be created and filled by
            // hand before the migrator runs.
            IMigrator migrator = _dbContext.GetService<IMigrator>();
            IHistoryRepository historyRepository = _dbContext.GetService<IHistoryRepository>();
            IRawSqlCommandBuilder rawSqlCommandBuilder = _dbContext.GetService<IRawSqlCommandBuilder>();
            IRelationalConnection connection = _dbContext.GetService<IRelationalConnection>();
            ICurrentDbContext currentContext = _dbContext.GetService<ICurrentDbContext>();
            IRelationalCommandDiagnosticsLogger commandLogger = _dbContext.GetService<IRelationalCommandDiagnosticsLogger>();
            try
            {
                // If the schema is absent, nothing shared exists yet, so the normal MigrateAsync
                // creates every object, including EF's history table.
                if (!await CheckIfDatabaseExists())
                {
                    await _dbContext.Database.MigrateAsync(cancellationToken);
                    return;
                }

                bool migrationTableExists = await CheckIfMigrationTableExists();
                if (!migrationTableExists)
                {
                    await _dbContext.Database.MigrateAsync(cancellationToken);
                    return;
                }

                // The foreign table exists but lacks the expected row, so the shared schema is not
                // at the state EF migrations assume, and the method stops.
                if (migrationTableExists && !await CheckIfNVisionWebLastMigrationWasApplied())
                {
                    throw new InvalidOperationException("The nVision Web schema is incomplete and has to be " +
                        "completed within nVision Web runtime.");
                }

                // Seeding happens only when EF's history table is missing. An existing table
                // already records which migrations ran.
                if (!await historyRepository.ExistsAsync(cancellationToken))
                {
                    await SetupHistoryTable();
                }

                // With the initial id recorded, only migrations after it are applied.
                await migrator.MigrateAsync(cancellationToken: cancellationToken);
                return;
            }
            catch (Exception ex)
            {
                // Any failure, including the incomplete-schema case and cancellation, leaves as an
                // InvalidOperationException that keeps only the inner message.
                throw new InvalidOperationException("Error occured while performing nVision DotNet migration due to exception: "
                    + ex.Message);
            }

            // Looks up the schema name in information_schema. With no match, ExecuteScalarAsync
            // returns null, which gives false.
            async Task<bool> CheckIfDatabaseExists()
            {
                // The connection is opened for this query and closed again before returning.
                await connection.OpenAsync(cancellationToken);
                DbCommand command = connection.DbConnection.CreateCommand();
                try
                {
                    command.CommandText = "SELECT schema_name FROM information_schema.schemata WHERE schema_name = 'interoperability'";
                    object defaultSchemaExists = await command.ExecuteScalarAsync(cancellationToken);
                    await connection.CloseAsync();
                    return defaultSchemaExists != null;
                }
                finally
                {
                    await command.DisposeAsync();
                }
            }

            async Task<bool> CheckIfMigrationTableExists()
            {
                // Counts matching rows in information_schema.tables. A null scalar is treated as 0
                // before the cast to long, so a count of 1 gives true and 0 gives false.
                string query = $@"SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'interoperability' AND table_name = '{NVisionWebMigrationHistoryTableName}'";

                DbCommand command = connection.DbConnection.CreateCommand();
                try
                {
                    command.CommandText = query;
                    await connection.OpenAsync(cancellationToken);
                    object value = await command.ExecuteScalarAsync(cancellationToken);
                    long result = (long)(value ?? 0);
                    await connection.CloseAsync();
                    return result > 0;
                }
                finally
                {
                    await command.DisposeAsync();
                }
            }

            async Task<bool> CheckIfNVisionWebLastMigrationWasApplied()
            {
                // Double quotes keep the mixed-case table and column names exact. The check passes
                // when at least one row has the expected MigrationId.
                string query = $@"SELECT COUNT(*) FROM interoperability.""{NVisionWebMigrationHistoryTableName}"" WHERE ""MigrationId"" = '{NVisionWebLastMigrationName}'";

                DbCommand command = connection.DbConnection.CreateCommand();
                try
                {
                    command.CommandText = query;
                    await connection.OpenAsync(cancellationToken);
                    object value = await command.ExecuteScalarAsync(cancellationToken);
                    long result = (long)(value ?? 0);
                    await connection.CloseAsync();
                    return result > 0;
                }
                finally
                {
                    await command.DisposeAsync();
                }
            }

            async Task SetupHistoryTable()
            {
                // Produces the DDL for EF's own history table as this context configures it.
                string createHistorySql = historyRepository.GetCreateScript();

                // Runs through EF's command pipeline, tagged as a migration command, on the same
                // connection and logger that migrations use.
                await rawSqlCommandBuilder
                    .Build(createHistorySql)
                    .ExecuteNonQueryAsync(
                        new RelationalCommandParameterObject(
                            connection,
                            parameterValues: null,
                            readerColumns: null,
                            currentContext.Context,
                            commandLogger,
                            CommandSource.Migrations),
                        cancellationToken);

                Version? dbContextAssemblyVersion = typeof(DbContext).Assembly.GetName().Version;
                string? assemblyVersionString = dbContextAssemblyVersion != null
                        ? $"{dbContextAssemblyVersion.Major}.{dbContextAssemblyVersion.Minor}.{dbContextAssemblyVersion.Build}" : string.Empty;
                // This row marks the initial migration as applied, which is why the later
                // migrator.MigrateAsync skips it.
                string insertHistorySql = historyRepository.GetInsertScript(
                    new HistoryRow(NVisionNotNetInitialMigrationName,
                                   productVersion: assemblyVersionString ?? string.Empty));

                await rawSqlCommandBuilder
                    .Build(insertHistorySql)
                    .ExecuteNonQueryAsync(
                        new RelationalCommandParameterObject(
                            connection,
                            parameterValues: null,
                            readerColumns: null,
                            currentContext.Context,
                            commandLogger,
                            CommandSource.Migrations),
                        cancellationToken);
            }
        }
    }
}
