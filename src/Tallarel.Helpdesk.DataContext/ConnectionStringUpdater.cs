/*
 * Builds an Npgsql connection string from the injected database settings and saves it into the
 * executable's configuration file as the "RdbmsDataContext" entry with provider Npgsql. After
 * saving, it refreshes the cached section so that later reads in the same process see the new
 * value.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;
using System.Reflection;
using Npgsql;

namespace Tallarel.Helpdesk.DataContext
{
    class ConnectionStringUpdater
    {
        private readonly IRdbmsConfig _config;

        public ConnectionStringUpdater(IRdbmsConfig config)
        {
            _config = config;
        }

        public void UpdateConnectionString()
        {
            var connectionString = new NpgsqlConnectionStringBuilder
            {
                Host = _config.Host,
                Port = _config.Port,
                Username = _config.UserName,
                Password = _config.Password,
                Database = _config.Database,
                ConnectionLifeTime = _config.DbConnectionLifetime,
                MinPoolSize = _config.DbPoolMinSize,
                MaxPoolSize = _config.DbPoolMaxSize,
                ApplicationName = GetAppName()
            }.ConnectionString;

            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var connectionStringsSection = (ConnectionStringsSection)configuration.GetSection("connectionStrings");

            // Removing first keeps a single entry, since adding a name that already exists would
            // throw.
            if (connectionStringsSection.ConnectionStrings["RdbmsDataContext"] != null)
                connectionStringsSection.ConnectionStrings.Remove("RdbmsDataContext");

            connectionStringsSection.ConnectionStrings.Add(new ConnectionStringSettings("RdbmsDataContext", connectionString, "Npgsql"));
            configuration.Save();

            ConfigurationManager.RefreshSection("connectionStrings");
        }

        private static string GetAppName()
        {
            var assemblyName = Assembly.GetEntryAssembly().GetName();
            var result = $"{assemblyName.Name} v{assemblyName.Version} PID:{Process.GetCurrentProcess().Id}";

            return result;
        }
    }
}
