/*
 * Runs the exe's command-line sub-programs through ServiceFolder.Runner.Run, then checks their
 * exit codes and their effect on the database. MigrationSwitchTests makes a fresh folder for each
 * test. SwitchTests shares one MigratedFolder fixture across its tests, so rows are inserted with
 * "on conflict do nothing" and each test uses its own day so the tests can run in any order.
 * Scalar also serves to execute statements; those statements end in "select 1" so there is a value
 * to return.
 */
using System;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>
    /// The command-line switches, each through Program's own sub-program as Main runs it (its exit
    /// code), in the exe's settings with a fresh database, checked against the database.
    /// </summary>
    public class MigrationSwitchTests
    {
        /// <summary>
        /// The switches run in installation order (interoperability, then initial, then the rest),
        /// and after each step the pending count must fall by what that step applied.
        /// </summary>
        [Fact]
        public void MigrationSwitches_BuildEveryModuleSchemaInOrder_AndThePendingCountFollows()
        {
            using (var folder = new ServiceFolder())
            {
                // For PendingMigrationsCount the exit code returned by Run is itself the number of
                // pending migrations, which is why it is compared as a number.
                var pending = folder.Runner.Run("PendingMigrationsCount");
                Assert.True(pending > 250, $"pending: {pending}");

                Assert.Equal(0, folder.Runner.Run("PerformInteroperabilityMigration"));
                Assert.Equal(13L, folder.Scalar("select count(*) from interoperability.\"__MigrationHistory\""));
                // Interoperability's 13 applied migrations must come off the count exactly; for
                // example, 300 pending leaves 287.
                Assert.Equal(pending - 13, folder.Runner.Run("PendingMigrationsCount"));

                // migration:initial: the Helpdesk schema of its first migrations (to ChatRooms) in
                // one step and the SecurityDashboard's whole schema; BusinessView only prepares its migrator.
                Assert.Equal(0, folder.Runner.Run("PerformInitialMigration"));
                Assert.Equal(16L, folder.Scalar("select count(*) from helpdesk.\"__MigrationHistory\""));
                Assert.Equal(14L, folder.Scalar("select count(*) from securitydashboard.\"__MigrationHistory\""));
                var rest = folder.Runner.Run("PendingMigrationsCount");
                // The remaining count must lie strictly between zero and the previous count, which
                // shows that migration:initial applied some migrations but not all of them.
                Assert.True(rest > 0 && rest < pending - 13, $"pending after migration:initial: {rest}");

                Assert.Equal(0, folder.Runner.Run("ApplyPendingMigrations"));
                Assert.Equal(0, folder.Runner.Run("PendingMigrationsCount"));
                // This query has no schema filter, so all four modules' history tables, and no
                // others, must exist at the end.
                Assert.Equal(4L, folder.Scalar("select count(*) from information_schema.tables where table_name = '__MigrationHistory'"));
            }
        }

        [Fact]
        public void ConfigSet_WritesEachSettingOfTheLine_DbSettingsEncrypted_ConfigGetPrintsTheStoredValue()
        {
            using (var folder = new ServiceFolder())
            {
                // One config:set line carries several name=value settings. The DB_ setting is
                // stored encrypted, so its plain host never appears in Global.config, and
                // config:get prints the stored form rather than the plain value.
                Assert.Equal(0, folder.Runner.Run("ChangeSetting", "config:set", "Http_Port_Web=4000", "DB_server=db.example.test"));

                Assert.Contains("key=\"Http_Port_Web\" value=\"4000\"", folder.GlobalConfig);
                Assert.DoesNotContain("db.example.test", folder.GlobalConfig);
                Assert.Equal(0, folder.Runner.Run("GetSetting", "config:get", "Http_Port_Web"));
                // Output holds what the last run printed, so it must be read before the next Run.
                Assert.Equal("4000", folder.Runner.Output.Trim());
                Assert.Equal(0, folder.Runner.Run("GetSetting", "config:get", "DB_server"));
                Assert.NotEqual("db.example.test", folder.Runner.Output.Trim());

                // A malformed setting fails the run after the ones before it are written.
                Assert.Equal(-1, folder.Runner.Run("ChangeSetting", "config:set", "Language=pl-PL", "Chat_IsEnabled"));
                Assert.Contains("key=\"Language\" value=\"pl-PL\"", folder.GlobalConfig);
                // An unaccepted value or a config:get without a name also ends in -1.
                Assert.Equal(-1, folder.Runner.Run("ChangeSetting", "config:set", "RestApiPath=/x"));
                Assert.Equal(-1, folder.Runner.Run("GetSetting", "config:get"));
            }
        }
    }

    /// <summary>An installation migrated by its switches: the service's schemas and the nVisionDotNet ones, its users from the stand-in.</summary>
    public class MigratedFolder : IDisposable
    {
        public MigratedFolder()
        {
            Folder = new ServiceFolder();
            // The chat cleanup of the shipped App.config (30 days) is switched on.
            if (Folder.Runner.Run("ChangeSetting", "config:set", "CleanUp_Chat_ToRun=true") != 0)
            {
                throw new InvalidOperationException("config:set failed");
            }

            var nVision = $"http://127.0.0.1:{ServiceFolder.FreePort()}/";
            var standIn = Folder.StartNVision(nVision);
            standIn.BeginOutputReadLine();
            try
            {
                // Only the schema and users the Web API leaves behind are needed, so its process
                // is ended right after the install.
                var webApi = Folder.InstallNVisionDotNet(nVision, $"127.0.0.1:{ServiceFolder.FreePort()}");
                webApi.Kill();
                webApi.WaitForExit();
            }
            finally
            {
                standIn.Kill();
                standIn.WaitForExit();
            }

            // The || short-circuits, so ApplyPendingMigrations is skipped when the initial
            // migration fails.
            if (Folder.Runner.Run("PerformInitialMigration") != 0 || Folder.Runner.Run("ApplyPendingMigrations") != 0)
            {
                throw new InvalidOperationException("the migration switches failed");
            }
        }

        public ServiceFolder Folder { get; }

        public void Dispose() => Folder.Dispose();
    }

    public class SwitchTests : IClassFixture<MigratedFolder>
    {
        /// <summary>
        /// Joins the three triggers' tgenabled flags ordered by name; PostgreSQL marks an enabled
        /// trigger 'O', so "OOO" means all three are on.
        /// </summary>
        private const string Triggers = "select string_agg(tgenabled::text, '' order by tgname) from pg_trigger " +
            "where tgname in ('trig_pagestimeline_synchronize_to_bv', 'trig_applicationstimeline_synchronize_to_bv', 'trig_icons_synchronize_to_bv')";
        private readonly ServiceFolder _folder;

        public SwitchTests(MigratedFolder migrated)
        {
            _folder = migrated.Folder;
        }

        [Fact]
        public void PreparePrerequisites_EnablesNVisionsDataTransferTriggersForAnActiveBusinessView()
        {
            // Disabling one trigger gives PreparePrerequisites something to turn back on.
            _folder.Scalar("alter table public.icons disable trigger trig_icons_synchronize_to_bv; select 1");

            Assert.Equal(0, _folder.Runner.Run("PreparePrerequisites"));

            Assert.Equal("OOO", _folder.Scalar(Triggers));
        }

        [Fact]
        public void DataTransferTrigger_CopiesAPageOfNVisionsTimelineWithItsOwnTitle()
        {
            // The test runs the prerequisites itself so the trigger is enabled whichever test ran
            // before it.
            Assert.Equal(0, _folder.Runner.Run("PreparePrerequisites"));

            _folder.Scalar("insert into public.users (id, accounttype, fitemid) values (500, 1, 1) on conflict do nothing; " +
                "insert into public.webaddresses (id, address) values (500, 'Docs.Example') on conflict do nothing; " +
                "insert into public.pagestimeline (uniqueid, userid, addressid, date, time, length, count, title, private) " +
                "values (uuid_generate_v4(), 500, 500, '2026-09-02', '10:00', 60, 1, 'Quarterly report', false); select 1");

            // The address was inserted as "Docs.Example" but is found as "docs.example", so the
            // copy stores the host in lower case.
            Assert.Equal("Quarterly report", _folder.Scalar("select \"Title\" from businessview.\"RawWebsiteActivities\" where \"Host\" = 'docs.example'"));
        }

        [Fact]
        public void ActivitiesImport_CopiesTheDaysOfNVisionsTimelineIntoBusinessView_RefusesBadArguments()
        {
            AddTimeline("2026-12-02");

            // The import starts on the first day and spans two days, which covers the inserted
            // day; a run without the day count or with a date written as "1.12.2026" is refused
            // with -1.
            Assert.Equal(0, _folder.Runner.Run("RunActivitiesImport", "smart-time:activitiesImport", "2026-12-01", "2"));

            Assert.Equal(1L, _folder.Scalar("select count(*) from businessview.\"RawApplicationActivities\" where \"StartOf\"::date = '2026-12-02'"));
            Assert.Equal(-1, _folder.Runner.Run("RunActivitiesImport", "smart-time:activitiesImport", "2026-12-01"));
            Assert.Equal(-1, _folder.Runner.Run("RunActivitiesImport", "smart-time:activitiesImport", "1.12.2026", "2"));
        }

        [Fact]
        public void ActivitiesImportStatus_AnswersTheCompactingStateOfTheDay()
        {
            AddTimeline("2026-11-02");
            Assert.Equal(0, _folder.Runner.Run("RunActivitiesImport", "smart-time:activitiesImport", "2026-11-02", "0"));

            var status = _folder.Runner.Run("CheckActivitiesImportStatus", "smart-time:activitiesImportStatus", "2026-11-02");

            // Either of two exit codes is accepted, since the day's state may differ when the
            // status is read.
            Assert.True(status == 2000 || status == 2002, $"status: {status}");
        }

        [Fact]
        public void CleanActivities_WithoutADateRemovesEveryActivity()
        {
            AddTimeline("2026-10-02");
            Assert.Equal(0, _folder.Runner.Run("RunActivitiesImport", "smart-time:activitiesImport", "2026-10-02", "0"));
            // This count is over the whole table, so the cleanup without a date must empty every
            // day, not only this one.
            Assert.NotEqual(0L, _folder.Scalar("select count(*) from businessview.\"RawApplicationActivities\""));

            Assert.Equal(0, _folder.Runner.Run("CleanActivities", "smart-time:cleanActivities"));

            Assert.Equal(0L, _folder.Scalar("select count(*) from businessview.\"RawApplicationActivities\""));
            // A date argument that cannot be read fails with -1.
            Assert.Equal(-1, _folder.Runner.Run("CleanActivities", "smart-time:cleanActivities", "yesterday"));
        }

        [Fact]
        public void CustomFilteringInitialize_WritesTheFiltersAgain()
        {
            // Emptying the table first proves that the rows seen afterwards were written by the
            // initialization.
            _folder.Scalar("delete from helpdesk.\"Filters\"; select 1");

            Assert.Equal(0, _folder.Runner.Run("PerformCustomFilteringInitialization"));

            Assert.True((long)_folder.Scalar("select count(*) from helpdesk.\"Filters\"") > 0);
        }

        [Fact]
        public void CleanupInitialize_RemovesChatMessagesOlderThanTheConfiguredDays()
        {
            // One message is 40 days old and one is 2 days old; against the 30 days of the shipped
            // setting only the second survives, so the aggregate must be exactly "new".
            _folder.Scalar("insert into helpdesk.\"PrivateMessages\" (\"Id\", \"CreationDate\", \"Receiver_Id\", \"Sender_Id\", \"Content\", \"Discriminator\") values " +
                "(uuid_generate_v4(), now() - interval '40 days', 1, 2, 'old', 'ConversationMessage'), " +
                "(uuid_generate_v4(), now() - interval '2 days', 1, 2, 'new', 'ConversationMessage'); select 1");

            Assert.Equal(0, _folder.Runner.Run("RunCleanUp"));

            Assert.Equal("new", _folder.Scalar("select string_agg(\"Content\", ',') from helpdesk.\"PrivateMessages\""));
        }

        /// <summary>An application of nVision's user 1 used on that day, as nVision's timeline holds it.</summary>
        private void AddTimeline(string day)
        {
            // The user row is inserted only if missing, and the single timeline row runs 300
            // seconds, from 10:00 to 10:05, on the given day.
            _folder.Scalar("insert into public.users (id, accounttype, fitemid) values (500, 1, 1) on conflict do nothing; " +
                "insert into public.applicationstimeline (uniqueid, userid, exeid, date, time, timeend, length, count, title, titles, private) " +
                $"values (uuid_generate_v4(), 500, null, '{day}', '10:00', '10:05', 300, 1, 'Report', 'Report', false); select 1");
        }
    }
}
