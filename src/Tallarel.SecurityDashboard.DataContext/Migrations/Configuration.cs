namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using Tallarel.Core.DataContext.Configuration;
    using Tallarel.Core.Domain.Model;

    /// <summary>
    /// SD data context migration configuration class
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<RdbmsDataContext>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        /// <param name="config">The SD rdbms configuration.</param>
        public Configuration(IRdbmsConfig config) : this()
        {
            // Migration commands time out after this many whole seconds; fractional seconds are
            // truncated by the int cast.
            CommandTimeout = (int) config.MigrationTimeout.TotalSeconds;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        public Configuration()
        {
            // Schema changes only come from explicit migrations, never from inferring them from
            // model differences.
            AutomaticMigrationsEnabled = false;
            // Identifies this context's rows in the migration history table, so renaming the class
            // must keep this key.
            ContextKey = "Tallarel.SecurityDashboard.DataContext.RdbmsDataContext";
            // Npgsql connections use the custom SQL generator for migration scripts.
            SetSqlGenerator("Npgsql", new SqlGenerator());
        }
    }
}
