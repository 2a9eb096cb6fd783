/*
 * Runs ToPaginationResult against a real PostgreSQL schema through Entity Framework and checks
 * that filtering, ordering and paging follow the query parameters. DevicesDatabase, the class
 * fixture, creates a uniquely named schema with five devices once for the class and drops it on
 * disposal. Each test opens its own DevicesContext on that schema. The first test combines a text
 * search over two fields with descending order, an offset and a limit; the second checks
 * case-sensitive search with the default order and no limit.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Filters.Devices;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.DomainModel.Ordering.Devices;
using Xunit;

namespace Tallarel.nVision.Web.Tests.DomainCore
{
    /// <summary>
    /// A collection request as the REST modules run it: a specification's filters, an ordering
    /// and a page, applied to an Entity Framework set on PostgreSQL.
    /// </summary>
    public class CollectionQueryTests : IClassFixture<CollectionQueryTests.DevicesDatabase>
    {
        private readonly DevicesDatabase _database;

        public CollectionQueryTests(DevicesDatabase database)
        {
            _database = database;
        }

        [Fact]
        public async Task FiltersOrdersAndPagesInTheDatabase()
        {
            using (var context = _database.Open())
            {
                // Search fields match anywhere in the value, and a row is kept if either field
                // matches: DisplayName "srv" or IpAddress "10.1.".
                var query = new GetCollectionQueryParams<DeviceOnMapSpecification, DeviceOrdering>
                {
                    Filter = new DeviceOnMapSpecification
                    {
                        Search = new TextSearchSettings<DeviceOnMapSearchSpecification>
                        {
                            Fields = new DeviceOnMapSearchSpecification { DisplayName = "srv", IpAddress = "10.1." }
                        }
                    },
                    Order = new DeviceOrdering { DisplayName = OrderDirection.Desc },
                    Offset = 1,
                    Limit = 2
                };

                var page = await context.Devices.ToPaginationResult(query);

                // Matching: the three "srv" names (case ignored) and printer-2 by its address.
                Assert.Equal(4, page.Total);
                // Descending by DisplayName the four matches are printer-2, gamma-srv, beta-SRV
                // and alpha-srv; Offset 1 skips printer-2 and Limit 2 keeps the next two, while
                // Total still counts all four.
                Assert.Equal(new[] { "gamma-srv", "beta-SRV" }, page.Items.Select(d => d.DisplayName).ToArray());
            }
        }

        [Fact]
        public async Task CaseSensitiveSearchAndDefaultOrder()
        {
            using (var context = _database.Open())
            {
                // With CaseSensitive set, "srv" no longer matches beta-SRV; no Order is given, so
                // the default order decides the sequence of the two remaining rows.
                var query = new GetCollectionQueryParams<DeviceOnMapSpecification, DeviceOrdering>
                {
                    Filter = new DeviceOnMapSpecification
                    {
                        Search = new TextSearchSettings<DeviceOnMapSearchSpecification>
                        {
                            Fields = new DeviceOnMapSearchSpecification { DisplayName = "srv" },
                            CaseSensitive = true
                        }
                    },
                    Limit = null
                };

                var page = await context.Devices.ToPaginationResult(query);

                Assert.Equal(new[] { "alpha-srv", "gamma-srv" }, page.Items.Select(d => d.DisplayName).ToArray());
            }
        }

        [DbConfigurationType(typeof(RdbmsConfiguration))]
        public class DevicesContext : DbContext
        {
            /// <summary>
            /// Passing true makes the context own the connection and dispose it with itself, so
            /// each Open call's connection closes when its context does.
            /// </summary>
            public DevicesContext(NpgsqlConnection connection) : base(connection, true)
            {
            }

            public DbSet<Device> Devices { get; set; }

            protected override void OnModelCreating(DbModelBuilder modelBuilder)
            {
                // Every table maps into the fixture's random schema, so the tests read only the
                // rows seeded there.
                modelBuilder.HasDefaultSchema(DevicesDatabase.Schema);
                // Ignoring these collections keeps the model to the scalar columns the test table
                // defines.
                modelBuilder.Entity<Device>().Ignore(d => d.Counters).Ignore(d => d.Maps).Ignore(d => d.Services);
            }
        }

        public class DevicesDatabase : IDisposable
        {
            /// <summary>
            /// A random eight-hex-digit suffix gives each run its own schema; the field is static,
            /// so the context's model and the fixture's SQL use the same name.
            /// </summary>
            public static readonly string Schema = "domaincore_" + Guid.NewGuid().ToString("N").Substring(0, 8);

            /// <summary>
            /// The TALLAREL_TEST_DB environment variable overrides the local default connection
            /// string.
            /// </summary>
            private static string ConnectionString =>
                Environment.GetEnvironmentVariable("TALLAREL_TEST_DB")
                ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test";

            public DevicesDatabase()
            {
                // Seeds five devices: three Server rows whose names contain "srv" in two casings,
                // and two Printer rows, of which only printer-2 has an address in the "10.1."
                // range.
                Execute($@"CREATE SCHEMA {Schema};
                    CREATE TABLE {Schema}.""Devices"" (""Id"" int4 PRIMARY KEY, ""CreatedDateTime"" timestamp NOT NULL,
                        ""DisplayName"" text, ""Importance"" text, ""IpAddress"" text, ""Type"" text);
                    INSERT INTO {Schema}.""Devices"" VALUES
                        (1, now(), 'alpha-srv', 'High', '10.0.0.1', 'Server'),
                        (2, now(), 'beta-SRV', 'High', '10.0.0.2', 'Server'),
                        (3, now(), 'gamma-srv', 'Low', '10.0.0.3', 'Server'),
                        (4, now(), 'printer-1', 'Low', '10.2.0.1', 'Printer'),
                        (5, now(), 'printer-2', 'Low', '10.1.0.7', 'Printer');");
            }

            /// <summary>
            /// Each call returns a new context on its own connection; callers dispose it, as the
            /// tests do with using.
            /// </summary>
            public DevicesContext Open() => new DevicesContext(new NpgsqlConnection(ConnectionString));

            /// <summary>
            /// CASCADE drops the table together with the schema.
            /// </summary>
            public void Dispose() => Execute($"DROP SCHEMA {Schema} CASCADE;");

            /// <summary>
            /// Opens a short-lived connection and runs the whole script in one ExecuteNonQuery
            /// call.
            /// </summary>
            private static void Execute(string sql)
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
