/*
 * Configures Entity Framework migrations for RdbmsDataContext. Only explicit migrations run, the
 * history key is fixed, and the Npgsql provider uses a custom SQL generator. The config-taking
 * constructor also sets the command timeout.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using Tallarel.Core.DataContext.Configuration;
    using Tallarel.Core.Domain.Model;

    public sealed class MigrationsConfiguration : DbMigrationsConfiguration<RdbmsDataContext>
    {
        public MigrationsConfiguration(IRdbmsConfig config) : this()
        {
            // TotalSeconds is truncated by the cast, so a 90.7-second timeout becomes 90.
            CommandTimeout = (int)config.MigrationTimeout.TotalSeconds;
        }
        
        public MigrationsConfiguration()
        {
            AutomaticMigrationsEnabled = false;
            
            // Entity Framework matches migration history rows by this key; a different value would
            // make applied migrations look unapplied.
            ContextKey = "Tallarel.Helpdesk.DataContext.RdbmsDataContext";
            
            SetSqlGenerator("Npgsql", new SqlGenerator());
        }
    }
}
