using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Dapper;
using Npgsql;
using Xunit;

namespace Tallarel.Helpdesk.InitialMigration.Tests.Start
{
    /// <summary>
    /// Runs the tool's exe as the README's start command does, against a database of its own on the
    /// test server that holds the old help desk tables and the new Helpdesk schema.
    /// </summary>
    public class InitialMigrationRunTests
    {
        static readonly NpgsqlConnectionStringBuilder Server = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB")
            ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

        [Fact]
        public void FillsTheNewSchemaFromTheOldTablesAndExitsZero()
        {
            var database = Server.Database + "_initial_migration";
            using (var server = Open(Server.Database))
            {
                server.Execute($"DROP DATABASE IF EXISTS {database} WITH (FORCE)");
                server.Execute($"CREATE DATABASE {database}");
            }
            using (var connection = Open(database))
            {
                connection.Execute(ReadSql("OldHelpdeskTables.sql"));
                connection.Execute(ReadSql("HelpdeskTables.sql").Replace("{0}", "helpdesk"));
            }

            var (exitCode, output) = Run("-l", "en-US", "-m", "database", "-p", Server.Port.ToString(),
                "-r", database, "-w", database, "-s", "helpdesk", "--log-file", Path.Combine(Path.GetTempPath(), database + ".log"));

            Assert.True(exitCode == 0, output);
            using (var c = Open(database))
            {
                Assert.Equal(new[] { "Administrator", "agent", "user" }, c.Query<string>(@"SELECT ""UserName"" FROM helpdesk.""Users"" ORDER BY ""Id"""));
                // "Printers" and "printers" are one category; a default one is added.
                Assert.Equal(new[] { "Default", "Printers" }, c.Query<string>(@"SELECT ""Name"" FROM helpdesk.""Categories"" ORDER BY ""Name"""));
                var ticket = c.QuerySingle<(int, int, string, string, int?, string)>(@"SELECT t.""DisplayId"", t.""Status"", t.""Subject"", t.""Description"", t.""Assignee_Id"", p.""Name""
                    FROM helpdesk.""Tickets"" t JOIN helpdesk.""Priorities"" p ON p.""Id"" = t.""Priority_Id""");
                Assert.Equal((40, 4, "Printer jams", "<p>It jams<br/>again</p>", 2, "Minor"), ticket);
                Assert.Equal(new[] { 0, 3, 7, 7, 1, 14 }, c.Query<int>(@"SELECT ""Type"" FROM helpdesk.""TicketEvents"" ORDER BY ""CreationDate"""));
                // The attachment added just before the comment hangs on that comment.
                Assert.Equal("<p>Cleaned the roller.<br/>Try now.</p>", c.QuerySingle<string>(@"SELECT e.""TicketCommentAddedEvent_Content""
                    FROM helpdesk.""Files"" f JOIN helpdesk.""TicketEvents"" e ON e.""Id"" = f.""TicketCommentAddedEvent_Id"" WHERE f.""Name"" = 'jam.log'"));
                Assert.Equal(41, c.ExecuteScalar<int>(@"SELECT nextval('helpdesk.""Tickets_DisplayId_seq""')"));
                Assert.Equal("Printer FAQ", c.QuerySingle<string>(@"SELECT ""Title"" FROM helpdesk.""Articles"" WHERE ""DisplayId"" = 5"));
                Assert.Equal(3, c.ExecuteScalar<int>(@"SELECT count(*) FROM helpdesk.""EmailStamps"""));
                Assert.Equal(2, c.ExecuteScalar<int>(@"SELECT ""User_Id"" FROM helpdesk.""TicketAssignments"""));
                Assert.Equal(3, c.ExecuteScalar<int>(@"SELECT count(*) FROM helpdesk.""Automations"""));
                Assert.Equal(new[] { "3>2 True", "2>3 False" }, c.Query<string>(@"SELECT ""Sender_Id"" || '>' || ""Receiver_Id"" || ' ' || initcap(""IsRead""::text) FROM helpdesk.""PrivateMessages"" ORDER BY ""CreationDate"""));
                Assert.Equal(2, c.ExecuteScalar<int>(@"SELECT ""FavoriteUser_Id"" FROM helpdesk.""FavoriteContacts"" WHERE ""User_Id"" = 3"));
            }

            // A second run finds the target filled: it fails with exit code 1 and writes nothing.
            Assert.Equal(1, Run("-l", "en-US", "-m", "database", "-p", Server.Port.ToString(), "-r", database, "-w", database).Item1);
            using (var c = Open(database))
                Assert.Equal(3, c.ExecuteScalar<int>(@"SELECT count(*) FROM helpdesk.""Users"""));
        }

        [Fact]
        public void MissingRequiredLanguageExitsTwo()
        {
            var (exitCode, output) = Run("-m", "database");

            Assert.True(exitCode == 2, output);
            Assert.Contains("language", output);
        }

        static NpgsqlConnection Open(string database)
        {
            var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(Server.ConnectionString) { Database = database }.ConnectionString);
            connection.Open();
            return connection;
        }

        static string ReadSql(string name)
        {
            using (var stream = typeof(InitialMigrationRunTests).Assembly.GetManifestResourceStream(typeof(InitialMigrationRunTests).Namespace + "." + name))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// The exe and its Language folder are copied next to the tests; the tool runs from there.
        /// </summary>
        static (int, string) Run(params string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { "Tallarel.Helpdesk.InitialMigration.exe" }.Concat(args)))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), "the migration tool did not finish within two minutes");
                return (process.ExitCode, output + error.Result);
            }
        }
    }
}
