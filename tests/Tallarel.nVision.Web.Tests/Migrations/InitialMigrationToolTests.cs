using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    /// <summary>
    /// The Helpdesk initial migration tool (Tallarel.Helpdesk.InitialMigration, built) in the order README "Start" gives:
    /// migration:interoperability (the Web API fills the users), migration:initial, the tool on
    /// nVision's old help desk tables, migration:apply; then the started service serves what it migrated.
    /// </summary>
    public class InitialMigrationToolTests
    {
        [Fact]
        public async Task TheToolFillsTheInitialSchema_ASecondRunIsRefused_TheServiceServesTheMigratedRowsAfterMigrationApply()
        {
            using (var service = new MigratedByTheTool())
            using (var eve = service.Client(service.SignIn("eve")))
            using (var admin = service.Client(service.SignIn()))
            {
                var ticket = await Get(eve, "tickets/40");
                Assert.Equal("Printer jams", (string)ticket["subject"]);
                Assert.Equal(2, (int)ticket["requester"]["id"]);
                var events = (JArray)(await Get(eve, $"ticket-events?offset=0&limit=50&filter.ticketId={ticket["id"]}"))["items"];
                Assert.Contains(events, e => ((string)e["content"])?.Contains("Cleaned the roller.") == true && e.ToString().Contains("jam.log"));

                Assert.Equal("Printer FAQ", (string)(await Get(admin, "articles/5"))["title"]);
                Assert.Equal("Adam Agent", (string)(await Get(admin, "users/5"))["fullName"]);
                var chat = (await Get(eve, "chat/users/5/messages"))["items"];
                // The emoticons become emoji, only where they stand apart from a word ("Oo" in "Oops" stays).
                Assert.Equal(new[] { "Hi", "Oops, hello \U0001F642" }, chat.Select(m => (string)m["content"]).OrderBy(m => m));
            }
        }

        private static async Task<JToken> Get(HttpClient http, string route)
        {
            var response = await http.GetAsync(route);
            var body = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, route + ": " + response.StatusCode + " " + body);
            return JToken.Parse(body);
        }

        private class MigratedByTheTool : StartedService
        {
            public MigratedByTheTool() : base(false, Migrate)
            {
            }

            private static void Migrate(ServiceFolder folder)
            {
                Assert.Equal(0, folder.Runner.Run("PerformInitialMigration"));
                using (var sql = new StreamReader(typeof(InitialMigrationToolTests).Assembly.GetManifestResourceStream(typeof(InitialMigrationToolTests).Namespace + ".OldHelpdeskTables.sql")))
                {
                    folder.Scalar(sql.ReadToEnd() + "select 1");
                }

                Assert.Equal("0", RunTool(folder.ConnectionString));
                // An article last edited by a user the old tables no longer hold is its author's.
                Assert.Equal(5, folder.Scalar("select \"LastUpdateUser_Id\" from helpdesk.\"Articles\" where \"DisplayId\" = 6"));
                // A second run finds the schema filled: it refuses and writes nothing.
                Assert.StartsWith("1", RunTool(folder.ConnectionString));
                Assert.Equal(3L, folder.Scalar("select count(*) from helpdesk.\"Users\""));

                Assert.Equal(0, folder.Runner.Run("ApplyPendingMigrations"));
            }

            /// <summary>The tool as README "Start" runs it, from its own folder: its exit code, and its output when it fails.</summary>
            private static string RunTool(string connectionString)
            {
                var database = new NpgsqlConnectionStringBuilder(connectionString);
                var start = new ProcessStartInfo("mono", $"Tallarel.Helpdesk.InitialMigration.exe --language en-US --write-model database --port {database.Port} " +
                    $"--read-database {database.Database} --write-database {database.Database} --write-schema helpdesk --log-file {Path.GetTempFileName()}")
                {
                    WorkingDirectory = Path.Combine(ServiceFolder.Root, "build/Tallarel.Helpdesk.InitialMigration/bin/Debug/net48"),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                using (var tool = Process.Start(start))
                {
                    var output = tool.StandardOutput.ReadToEnd();
                    Assert.True(tool.WaitForExit(120000), "the migration tool did not finish within two minutes");
                    return tool.ExitCode == 0 ? "0" : tool.ExitCode + ": " + output;
                }
            }
        }
    }
}
