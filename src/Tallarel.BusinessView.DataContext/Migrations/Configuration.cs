/*
 * Sets the migration options for RdbmsDataContext: migrations run only when added explicitly, a
 * fixed context key is used, and a SqlGenerator is registered for Npgsql. The config constructor
 * also sets the timeout.
 */
using System.Data.Entity.Migrations;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.Domain.Model;

// ReSharper disable once CheckNamespace

namespace Tallarel.BusinessView.DataContext.Migrations
{
	using System.Data.Entity.Migrations.Sql;

	internal sealed class Configuration : DbMigrationsConfiguration<RdbmsDataContext>
    {
        public Configuration(IRdbmsConfig config) : this()
        {
            // The int cast truncates fractional seconds, so a 90.7-second timeout becomes 90.
            CommandTimeout = (int) config.MigrationTimeout.TotalSeconds;
        }
        
        public Configuration()
        {
            AutomaticMigrationsEnabled = false; 
            ContextKey = "Tallarel.BusinessView.DataContext.RdbmsDataContext";
            
            SetSqlGenerator("Npgsql", new SqlGenerator());
        }
    }
}
