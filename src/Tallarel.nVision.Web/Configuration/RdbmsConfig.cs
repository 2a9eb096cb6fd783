/*
 * Holds database connection and pool settings shared by the module configurations, and each
 * property reads appSettings anew on every access. Connection identity values are stored encrypted
 * and decrypted on read, falling back to built-in encrypted defaults. The remaining values are
 * parsed from plain text with fixed defaults, and a value that cannot be parsed throws from the
 * property getter.
 */
using System;
using System.Configuration;
using Tallarel.Core.DataContext;

namespace Tallarel.nVision.Web.Configuration
{
    public abstract class RdbmsConfig
    {
        /// <summary>
        /// The DB_ keys here are the ones ExternalConfigEdit.Set encrypts before saving, which is
        /// why every branch, the fallback literal included, goes through Decrypt.
        /// </summary>
        public string Database => ConfigurationManager.AppSettings["DB_database"] != null
            ? ConfigurationManager.AppSettings["DB_database"].Decrypt()
            : "78zNF0YjV9y25wQTckoMVg==".Decrypt();

        public string Host => ConfigurationManager.AppSettings["DB_server"] != null
            ? ConfigurationManager.AppSettings["DB_server"].Decrypt()
            : "cQiUumlfN6EhaaWYJIk1Hw==".Decrypt();

        public string Password => ConfigurationManager.AppSettings["DB_password"] != null
            ? ConfigurationManager.AppSettings["DB_password"].Decrypt()
            : "ySq66IZQlyPWObSBByNS3w==".Decrypt();

        /// <summary>
        /// The port is decrypted first and only then parsed, so the stored text is the encrypted
        /// form of a number, not the number itself.
        /// </summary>
        public int Port => ConfigurationManager.AppSettings["DB_port"] != null
            ? int.Parse(ConfigurationManager.AppSettings["DB_port"].Decrypt())
            : int.Parse("Ha/m0wSmfxqQEsNgnOvapg==".Decrypt());

        public string UserName => ConfigurationManager.AppSettings["DB_user_name"] != null
            ? ConfigurationManager.AppSettings["DB_user_name"].Decrypt()
            : "afqfHMjvSQunD5YdmgkmeQ==".Decrypt();

        /// <summary>
        /// TimeSpan strings use hours:minutes:seconds.fraction, so this default is one hour and
        /// DbCommandTimeout's default is 30 seconds.
        /// </summary>
        public TimeSpan MigrationTimeout => TimeSpan.Parse(ConfigurationManager.AppSettings["DbMigrationTimeout"] ?? "01:00:00.000");

        public TimeSpan RawCommandTimeout => TimeSpan.Parse(ConfigurationManager.AppSettings["RawDbCommandTimeout"] ?? "01:00:00.000");
        
        /// <summary>
        /// Boolean.Parse ignores case, so "True" works, but any text other than true or false
        /// throws FormatException.
        /// </summary>
        public bool SeedAutomationData => Boolean.Parse(ConfigurationManager.AppSettings["SeedAutomationData"] ?? "false");

        public bool SeedInitialData => Boolean.Parse(ConfigurationManager.AppSettings["SeedInitialData"] ?? "false");

        /// <summary>
        /// Three pools are configured side by side: the main database pool here, then Courier and
        /// Background, each with its own sizes, command timeout, connection timeout and lifetime.
        /// </summary>
        public int DbPoolMaxSize => int.Parse(ConfigurationManager.AppSettings["DB_pool_max_size"] ?? "50");

        public int DbPoolMinSize => int.Parse(ConfigurationManager.AppSettings["DB_pool_min_size"] ?? "0");
        
        public TimeSpan DbCommandTimeout => TimeSpan.Parse(ConfigurationManager.AppSettings["DbCommandTimeout"] ?? "00:00:30.000");

        public int DbConnectionTimeout => int.Parse(ConfigurationManager.AppSettings["DB_connection_timeout"] ?? "15");

        public int DbConnectionLifetime => int.Parse(ConfigurationManager.AppSettings["DB_connection_life_time"] ?? "15");

        public int CourierPoolMaxSize => int.Parse(ConfigurationManager.AppSettings["Courier_pool_max_size"] ?? "1");
        
        public int CourierPoolMinSize => int.Parse(ConfigurationManager.AppSettings["Courier_pool_min_size"] ?? "1");

        public TimeSpan CourierCommandTimeout => TimeSpan.Parse(ConfigurationManager.AppSettings["CourierCommandTimeout"] ?? "00:30:00.000");

        public int CourierConnectionTimeout => int.Parse(ConfigurationManager.AppSettings["Courier_connection_timeout"] ?? "1000");
        
        public int CourierConnectionLifetime => int.Parse(ConfigurationManager.AppSettings["Courier_connection_life_time"] ?? "300");

        public int BackgroundPoolMaxSize => int.Parse(ConfigurationManager.AppSettings["Background_pool_max_size"] ?? "10");
        
        public int BackgroundPoolMinSize => int.Parse(ConfigurationManager.AppSettings["Background_pool_min_size"] ?? "1");

        public TimeSpan BackgroundCommandTimeout => TimeSpan.Parse(ConfigurationManager.AppSettings["BackgroundCommandTimeout"] ?? "00:02:00.000");

        public int BackgroundConnectionTimeout => int.Parse(ConfigurationManager.AppSettings["Background_connection_timeout"] ?? "500");

        public int BackgroundConnectionLifetime => int.Parse(ConfigurationManager.AppSettings["Background_connection_life_time"] ?? "300");
    }
}
