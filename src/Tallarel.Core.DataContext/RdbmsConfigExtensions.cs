using System;
using Npgsql;
using Tallarel.Core.Domain.Model;

namespace Tallarel.Core.DataContext
{
    public static class RdbmsConfigExtensions
    {
        /// <summary>
        /// The Npgsql connection string for a connection of the given origin: Courier connections
        /// use the Courier pool and timeouts, background work (schedulers, migrations, the service
        /// itself) the background ones, and every request origin the user ones. With
        /// <paramref name="searchPathToSchema"/> unqualified names resolve in the module's schema,
        /// as the Quartz job store's tables need.
        /// </summary>
        public static string ToConnectionString(this IRdbmsConfig config, ConnectionOriginType originType, bool searchPathToSchema = false)
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = config.Host,
                Port = config.Port,
                Username = config.UserName,
                Password = config.Password,
                Database = config.Database
            };
            switch (originType)
            {
                case ConnectionOriginType.Courier:
                    Pool(builder, config.CourierPoolMinSize, config.CourierPoolMaxSize, config.CourierConnectionTimeout, config.CourierConnectionLifetime, config.CourierCommandTimeout);
                    break;
                case ConnectionOriginType.Background:
                    Pool(builder, config.BackgroundPoolMinSize, config.BackgroundPoolMaxSize, config.BackgroundConnectionTimeout, config.BackgroundConnectionLifetime, config.BackgroundCommandTimeout);
                    break;
                default:
                    Pool(builder, config.DbPoolMinSize, config.DbPoolMaxSize, config.DbConnectionTimeout, config.DbConnectionLifetime, config.DbCommandTimeout);
                    break;
            }
            if (searchPathToSchema)
                builder.SearchPath = config.DefaultSchema;
            return builder.ConnectionString;
        }

        private static void Pool(NpgsqlConnectionStringBuilder builder, int minSize, int maxSize, int timeout, int lifetime, TimeSpan commandTimeout)
        {
            builder.MinPoolSize = minSize;
            builder.MaxPoolSize = maxSize;
            builder.Timeout = Math.Min(timeout, 1024);
            builder.ConnectionIdleLifetime = lifetime;
            builder.CommandTimeout = (int)commandTimeout.TotalSeconds;
        }
    }
}
