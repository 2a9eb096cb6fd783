using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Tallarel.Core.DataContext
{
    /// <summary>
    /// The migrator of a module's context, which can also bring the database up by running whole
    /// SQL scripts instead of the migrations one by one.
    /// </summary>
    public class AxDbMigrator : DbMigrator
    {
        private readonly DbMigrationsConfiguration _configuration;
        private readonly DbContext _context;

        public AxDbMigrator(DbMigrationsConfiguration configuration, DbContext context) : base(configuration, context)
        {
            _configuration = configuration;
            _context = context;
        }

        /// <summary>
        /// Runs the scripts in order in one transaction. A script records the migrations it applies
        /// in the migration history itself; where it writes their model it names the parameter
        /// @Model, the context's current model compressed as Entity Framework stores it.
        /// </summary>
        public void UpgradeByDirectSql(IEnumerable<string> scripts)
        {
            var connection = _context.Database.Connection;
            var opened = connection.State != ConnectionState.Open;
            if (opened)
                connection.Open();
            try
            {
                using (var transaction = connection.BeginTransaction())
                {
                    var model = CompressedModel();
                    foreach (var script in scripts)
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = script;
                            command.CommandTimeout = _configuration.CommandTimeout ?? 0;
                            if (script.Contains("@Model"))
                            {
                                var parameter = command.CreateParameter();
                                parameter.ParameterName = "Model";
                                parameter.DbType = DbType.Binary;
                                parameter.Value = model;
                                command.Parameters.Add(parameter);
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        private byte[] CompressedModel()
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                using (var writer = XmlWriter.Create(gzip, new XmlWriterSettings { Indent = true }))
                    EdmxWriter.WriteEdmx(_context, writer);
                return output.ToArray();
            }
        }
    }
}
