using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;

public static class MigrationDatabaseFacadeExtensions
{
    /// <summary>
    /// Creates the database if it does not exist, makes sure the <c>__EFMigrationsHistory</c>
    /// table exists before the migration plan is built, and then applies pending migrations.
    /// </summary>
    public static async Task EnsureHistoryTableAndMigrateAsync(this DatabaseFacade database, CancellationToken cancellationToken)
    {
        var databaseCreator = database.GetService<IRelationalDatabaseCreator>();
        if (!await databaseCreator.ExistsAsync(cancellationToken))
        {
            await databaseCreator.CreateAsync(cancellationToken);
        }

        // The history table must exist before MigrateAsync builds its plan, which reads the
        // applied migrations from it.
        await database.GetService<IHistoryRepository>().CreateIfNotExistsAsync(cancellationToken);
        await database.MigrateAsync(cancellationToken);
    }
}
