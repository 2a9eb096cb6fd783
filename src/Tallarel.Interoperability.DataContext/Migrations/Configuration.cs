/*
 * Migration settings for the RDBMS data context: only explicit migrations run, and SQL is produced
 * for the Npgsql provider.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using Tallarel.Core.DataContext.Configuration;
    using Tallarel.Core.Domain.Model;

    internal sealed class Configuration : DbMigrationsConfiguration<RdbmsDataContext>
    {
        public Configuration(IRdbmsConfig config) : this()
        {
            // The cast truncates the seconds, so a timeout of 90.7 seconds becomes 90.
            CommandTimeout = (int)config.MigrationTimeout.TotalSeconds;
        }

        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            SetSqlGenerator("Npgsql", new SqlGenerator());
        }
    }
}
