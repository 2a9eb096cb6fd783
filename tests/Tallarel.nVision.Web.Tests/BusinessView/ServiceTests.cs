/*
 * Drives the running service end to end over its REST routes under "st/", over the Courier route
 * on the nVision address, and straight through SQL on the shared database. Every test seeds its
 * users and group in the constructor, pushes activity through Courier or SQL, then polls with Wait
 * and Count until the background hosts have processed it, and only then asserts on the API's
 * answers. All tests in the "service" collection share one StartedService and its database, so
 * rows from earlier tests stay behind. For that reason the inserts use "on conflict do nothing"
 * and the assertions pick out their own rows by id or name.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Npgsql;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// BusinessView (SmartTime) through the started service: its REST API at /api/st, the raw
    /// activity nVision hands over Courier, the compacting host, and the jobs of its scheduler.
    /// The admin and eve are the stand-in's users; the monitored users and their group are
    /// nVision's interoperability rows, written here as nVision does.
    /// </summary>
    [Collection("service")]
    public class ServiceTests
    {
        /// <summary>
        /// Separate ids keep each test's activity apart. Worker is the only member of Group, and
        /// Worker's and Hider's ids also serve as the keys of their company, file dictionary and
        /// file rows.
        /// </summary>
        private const int Worker = 1302, Player = 1303, Chatter = 1304, Hider = 1305, Group = 1310;
        /// <summary>
        /// Midnight UTC of the current day. The activity start times and the from/to ranges are
        /// both built from it, so "from=Today&amp;to=Today+1" covers exactly that day.
        /// </summary>
        private static readonly DateTime Today = DateTime.UtcNow.Date;
        private readonly StartedService _service;

        /// <summary>
        /// xUnit creates a new instance for every test, so this seeding runs before each one. The
        /// conflict clauses make the repeat runs no-ops. The refresh procedure is called last,
        /// after the membership row for Worker in Sales is in place.
        /// </summary>
        public ServiceTests(StartedService service)
        {
            _service = service;
            Sql($@"insert into interoperability.""Users"" (""Id"", ""UserName"", ""FullName"", ""Email"", ""UserRoleHd"", ""UserRoleBv"", ""Deleted"", ""Activated"",
                    ""Enabled"", ""IsImportedFromActiveDirectory"", ""Merged"", ""ChatPermission"", ""AccessDeniedToOthersUsers"", ""HasAccessToSmartTime"")
                values ({Worker}, 'walter', 'Walter Worker', null, 0, 0, false, true, true, false, false, 0, false, true),
                    ({Player}, 'olga', 'Olga Player', null, 0, 0, false, true, true, false, false, 0, false, true),
                    ({Chatter}, 'chris', 'Chris Chatter', null, 0, 0, false, true, true, false, false, 0, false, true),
                    ({Hider}, 'hanna', 'Hanna Hider', null, 0, 0, false, true, true, false, false, 0, false, true)
                on conflict do nothing;
                insert into interoperability.""UserGroups"" values ({Group}, 'Sales', null, false, false, false, null) on conflict do nothing;
                insert into interoperability.""UserUserGroups"" values ({Worker}, {Group}) on conflict do nothing;
                call interoperability.proc_userallgroups_refresh(null, null);");
        }

        [Fact]
        public void SignIn_SessionsAndSmartTimeAccess()
        {
            // A missing token and an unknown token are both refused with 401.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "settings", token: null).Status);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "settings", token: "no-such-session").Status);
            // A wrong password gives 401, while eve's correct password gives 403. The test expects
            // authentication to succeed for eve and access to still be refused.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Post, "authentications", new { login = "admin", password = "wrong", domain = "local" }, null).Status);
            Assert.Equal(HttpStatusCode.Forbidden, Send(HttpMethod.Post, "authentications", new { login = "eve", password = "secret", domain = "local" }, null).Status);
            // A null token is passed, so the logger must accept a post before sign-in, but only
            // when jsonLog is present.
            Assert.Equal(HttpStatusCode.Created, Send(HttpMethod.Post, "frontend-logger", new { jsonLog = new { message = "before sign-in" } }, null).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "frontend-logger", new { jsonLog = (object)null }, null).Status);

            // The default token "" makes Send sign in as admin first.
            var me = Send(HttpMethod.Get, "users/me");
            Assert.Equal(HttpStatusCode.OK, me.Status);
            Assert.Equal("admin", (string)me.Body["userName"]);
            Assert.Equal("Admin", (string)me.Body["userRole"]);
            // Walter comes from the interoperability rows seeded in the constructor.
            Assert.Contains(Send(HttpMethod.Get, "contacts?limit=100").Body["items"], c => (string)c["userName"] == "walter");
        }

        [Fact]
        public void Settings_AChangeIsReadBack_UnknownIsNotFound()
        {
            // The settings total is an exact count, so adding or removing a setting breaks this
            // line.
            Assert.Equal(9, Send(HttpMethod.Get, "settings").Body["items"].Count());
            // The value is sent as the string "45" and read back as the integer 45 under the name
            // ProductivityAlertThreshold, which ties setting id 1 to that name.
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Put, "settings/1", new { id = "1", value = "45" }).Status);

            var productivity = Send(HttpMethod.Get, "settings/productivity").Body["items"];
            Assert.Equal(45, (int)productivity.Single(s => (string)s["name"] == "ProductivityAlertThreshold")["value"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Put, "settings/99", new { id = "99", value = "1" }).Status);
        }

        [Fact]
        public void Categories_AddGetDelete_EmptyNameAndUnknownRefused()
        {
            var added = Send(HttpMethod.Post, "categories", new { name = "Writing" });
            Assert.Equal(HttpStatusCode.Created, added.Status);
            var id = (string)added.Body["id"];

            Assert.Equal("Writing", (string)Send(HttpMethod.Get, "categories/" + id).Body["name"]);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "categories", new { name = "" }).Status);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "categories/" + Guid.NewGuid()).Status);
            // Any status below 400 counts as a successful delete. The GET that follows proves the
            // category is gone.
            Assert.True(Send(HttpMethod.Delete, "categories/" + id).Status < HttpStatusCode.BadRequest);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "categories/" + id).Status);
        }

        /// <summary>
        /// nVision hands an application's and a website's raw activity over Courier; the website is
        /// linked to the application through nVision's timeline (the LinkedApplicationActivities
        /// view), the compacting host turns both into the day's usage, and the applications and the
        /// user's productivity answer from it.
        /// </summary>
        [Fact]
        public void RawActivity_CompactedIntoUsage_ApplicationsAndUserProductivity()
        {
            // These nVision rows hold Worker's company, the editor file and a 600-second timeline
            // entry at 09:00 today, and that entry is what links the website to the application.
            Sql($@"insert into public.companydictionary values ({Worker}, 'Tallarel') on conflict do nothing;
                insert into public.filedictionary values ({Worker}, {Worker}, 'editor.exe', 'editor.exe', 'Editor', 'Editor', null) on conflict do nothing;
                insert into public.file values ({Worker}, {Worker}) on conflict do nothing;
                insert into public.applicationstimeline (uniqueid, userid, exeid, date, time, length, count)
                    values ('{Guid.NewGuid()}', {Worker}, {Worker}, current_date, '09:00', 600, 1);");
            // The editor runs 600 s from 09:00, and the website runs 120 s from 09:02, which lies
            // inside the editor's span.
            Courier("AddNewRawApplicationActivity", Worker, Today.AddHours(9), 600, "notes", "editor.exe", "Editor", "Tallarel", "Editor", null, false);
            Courier("AddNewRawWebsiteActivity", Worker, Today.AddHours(9).AddMinutes(2), 120, "docs.example", "Docs", "editor.exe", "Editor", "Tallarel", null, false);

            // Waiting for both conditions ensures the daily row exists and no raw website rows
            // remain queued, so compaction has finished.
            Wait(() => Count($@"select count(*) from businessview.""UserDailyWebsiteActivities"" where ""UserId"" = {Worker}") == 1
                && Count(@"select count(*) from businessview.""RawWebsiteActivities""") == 0);
            var range = $"from={Today:yyyy-MM-dd}&to={Today.AddDays(1):yyyy-MM-dd}";
            var used = Send(HttpMethod.Get, $"users/{Worker}/applications?{range}").Body["items"];
            var editor = used.Single(a => (string)a["originalName"] == "editor.exe");
            // The editor gets 600 − 120 = 480 s: the website's 120 s inside its span is counted
            // for the website and not the application.
            Assert.Equal(480, (int)editor["activity"]["totalTime"]);
            Assert.Equal(120, (int)used.Single(a => (string)a["originalName"] == "docs.example")["activity"]["totalTime"]);

            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Put, $"applications/{editor["id"]}", new { productivityType = "Productive" }).Status);
            // With the editor marked Productive, its 480 s is productive time, and the unrated
            // website's 120 s is neutral.
            var summary = Send(HttpMethod.Get, $"users/{Worker}/productivity/summary?{range}").Body;
            Assert.Equal(480, (int)summary["productiveTime"]);
            Assert.Equal(120, (int)summary["neutralTime"]);
            var day = Send(HttpMethod.Get, $"users/{Worker}/productivity/timeline/period?{range}").Body.Single(d => (DateTime)d["startOfUnit"] == Today);
            // The day's activity is 480 + 120 = 600, matching the editor's whole span without
            // counting the overlap twice.
            Assert.Equal(600, (int)day["activityTime"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "applications/999999").Status);
            // The Courier module and the diagnostics route each report zero unprocessed website
            // rows, and each key is read exactly as its answer spells it.
            Assert.Equal(0, (int)Courier("GetActivitiesProcessingStatus")["websiteAcitivityRecordsUnprocessedCount"]);
            Assert.Equal(0, (int)Send(HttpMethod.Get, "diagnostics/raw-activities/processing-status").Body["websiteActivityRecordsUnprocessedCount"]);
        }

        /// <summary>
        /// Activity first kept private and then made public again, as nVision's timeline triggers
        /// write the update, counts as the application's and the website's usage.
        /// </summary>
        [Fact]
        public void RawActivity_MovedBackFromPrivate_CountsAsUsage()
        {
            var linked = Guid.NewGuid();
            // The timeline row is private, and the final true in both Courier calls also marks the
            // activity private.
            Sql($@"insert into public.companydictionary values ({Hider}, 'Tallarel') on conflict do nothing;
                insert into public.filedictionary values ({Hider}, {Hider}, 'diary.exe', 'diary.exe', 'Diary', 'Diary', null) on conflict do nothing;
                insert into public.file values ({Hider}, {Hider}) on conflict do nothing;
                insert into public.applicationstimeline (uniqueid, userid, exeid, date, time, length, count, private)
                    values ('{linked}', {Hider}, {Hider}, current_date, '11:00', 300, 1, true);");
            Courier("AddNewRawApplicationActivity", Hider, Today.AddHours(11), 300, "diary", "diary.exe", "Diary", "Tallarel", "Diary", null, true);
            Courier("AddNewRawWebsiteActivity", Hider, Today.AddHours(11).AddMinutes(1), 120, "notes.example", "Notes", "diary.exe", "Diary", "Tallarel", null, true);
            // The first wait only ensures the private activity has been drained before the update
            // rows are written.
            Wait(() => Count($@"select count(*) from businessview.""RawApplicationActivities"" where ""UserId"" = {Hider}") == 0
                && Count($@"select count(*) from businessview.""RawWebsiteActivities"" where ""UserId"" = {Hider}") == 0);

            // These rows copy what nVision's timeline triggers write when activity is made public
            // again. Action is UPDATE, Private changes from true to false, and the lengths are
            // unchanged. The application row points at the timeline entry through
            // ApplicationActivityId.
            Sql($@"insert into businessview.""RawApplicationActivities"" (""UserId"", ""StartOf"", ""Length"", ""OriginalFileName"", ""ProductName"", ""Company"", ""Description"", ""Title"", ""Private"", ""Action"", ""OldLength"", ""OldPrivate"", ""ApplicationActivityId"")
                    values ({Hider}, '{Today.AddHours(11):yyyy-MM-dd HH:mm:ss}', interval '300 seconds', 'diary.exe', 'Diary', 'Tallarel', 'Diary', 'diary', false, 'UPDATE', interval '300 seconds', true, '{linked}');
                insert into businessview.""RawWebsiteActivities"" (""UserId"", ""StartOf"", ""Length"", ""Host"", ""Title"", ""ApplicationActivityId"", ""Private"", ""Action"", ""OldLength"", ""OldPrivate"")
                    values ({Hider}, '{Today.AddHours(11).AddMinutes(1):yyyy-MM-dd HH:mm:ss}', interval '120 seconds', 'notes.example', 'Notes', '{linked}', false, 'UPDATE', interval '120 seconds', true);");
            Wait(() => Count($@"select count(*) from businessview.""RawApplicationActivities"" where ""UserId"" = {Hider}") == 0
                && Count($@"select count(*) from businessview.""RawWebsiteActivities"" where ""UserId"" = {Hider}") == 0);

            var range = $"from={Today:yyyy-MM-dd}&to={Today.AddDays(1):yyyy-MM-dd}";
            var used = Send(HttpMethod.Get, $"users/{Hider}/applications?{range}").Body["items"];
            // SingleOrDefault with int? turns a missing website into a null that fails the Equal,
            // instead of an exception.
            Assert.Equal(120, (int?)used.SingleOrDefault(a => (string)a["originalName"] == "notes.example")?["activity"]["totalTime"]);
            // The day totals 300 s because the website's 120 s lies within the diary's 300 s.
            Assert.Equal(300, (int)Send(HttpMethod.Get, $"users/{Hider}/productivity/timeline/period?{range}").Body.Single(d => (DateTime)d["startOfUnit"] == Today)["activityTime"]);
        }

        [Fact]
        public void Diagnostics_FailedHandlerEventsWithoutAQuery_TheFirstPage()
        {
            var failed = Send(HttpMethod.Get, "diagnostics/event-bus/failed-handler-events");
            Assert.Equal(HttpStatusCode.OK, failed.Status);
            // Without a query the route answers its first page with a limit of 10.
            Assert.Equal(10, (int)failed.Body["limit"]);
        }

        [Fact]
        public void UserGroups_MembersAndProductivity_UnknownIsNotFound()
        {
            Assert.Equal("Sales", (string)Send(HttpMethod.Get, $"user-groups/{Group}").Body["name"]);
            // Only Worker was added to Group, so the member list must be exactly that one id.
            Assert.Equal(new[] { Worker }, Send(HttpMethod.Get, $"user-groups/{Group}/users").Body["items"].Select(u => (int)u["id"]));
            var summary = Send(HttpMethod.Get, $"user-groups/{Group}/productivity/summary?from={Today.AddDays(-7):yyyy-MM-dd}&to={Today.AddDays(1):yyyy-MM-dd}");
            Assert.Equal(HttpStatusCode.OK, summary.Status);
            Assert.NotNull(summary.Body["productivityIndex"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "user-groups/999999").Status);
        }

        /// <summary>
        /// An exception a group's supervisor sets on an application reaches the group's members
        /// only; the same application twice and an unknown kind are refused; deleting ends it.
        /// </summary>
        [Fact]
        public void ActivityExceptions_AGroupsExceptionReachesItsMembers_RefusedTwice_Deleted()
        {
            // The Chatter activity exists only so that an Applications row for chat.exe is
            // created. Count then doubles as a way to read that row's id.
            Courier("AddNewRawApplicationActivity", Chatter, Today.AddHours(14), 60, "chat", "chat.exe", "Chat", "Tallarel", "Chat", null, false);
            Wait(() => Count(@"select count(*) from businessview.""Applications"" where ""OriginalFileName"" = 'chat.exe'") == 1);
            var chat = Count(@"select ""Id"" from businessview.""Applications"" where ""OriginalFileName"" = 'chat.exe'");
            // The check looks through the user's exception list for one whose application has
            // chat's id.
            bool HasException(int user) => Send(HttpMethod.Get, $"users/{user}/exceptions").Body["items"].Any(e => (int)e["application"]["id"] == chat);

            var added = Send(HttpMethod.Post, $"user-groups/{Group}/exceptions", new { id = chat, applicationType = "Application" });
            Assert.Equal(HttpStatusCode.Created, added.Status);
            // Worker is in Group and Player is not, so the exception reaches Worker only.
            Assert.True(HasException(Worker));
            Assert.False(HasException(Player));
            // Posting the same application again is refused, and so is the numeric applicationType
            // 7.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, $"user-groups/{Group}/exceptions", new { id = chat, applicationType = "Application" }).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, $"user-groups/{Group}/exceptions", new { id = chat, applicationType = 7 }).Status);

            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Delete, $"user-groups/{Group}/exceptions/{added.Body["id"]}").Status);
            Assert.False(HasException(Worker));
        }

        [Fact]
        public void ProductivitySuggestions_AddedAndListed_UnknownIsNotFound()
        {
            // The test takes the lowest website id, or 0 when the table is empty. In that case it
            // inserts a website, so the test does not depend on activity from other tests.
            var website = Count(@"select coalesce(min(""Id""), 0) from businessview.""Websites""");
            if (website == 0)
            {
                Sql(@"insert into businessview.""Websites"" (""Host"", ""FriendlyName"", ""Productivity"", ""FirstActivityDetectionDate"") values ('suggested.example', 'suggested', 0, now())");
                website = Count(@"select min(""Id"") from businessview.""Websites""");
            }

            Assert.Equal(HttpStatusCode.Created, Send(HttpMethod.Post, "productivity-suggestions",
                new { applicationId = website, applicationType = "Website", comment = "work", productivity = "Productive" }).Status);
            var listed = Send(HttpMethod.Get, "productivity-suggestions").Body["items"];
            Assert.Contains(listed, s => (int)s["application"]["id"] == website && (string)s["suggestedProductivity"] == "Productive");
            // The filter searches on an empty name. The two checks below expect that filter to
            // leave the suggestion and the applications in the results.
            var blankSearch = "?filter=" + Uri.EscapeDataString("{\"search\":{\"caseSensitive\":false,\"fields\":{\"name\":\"\"}}}");
            Assert.Contains(Send(HttpMethod.Get, "productivity-suggestions" + blankSearch).Body["items"], s => (int)s["application"]["id"] == website);
            Assert.NotEmpty(Send(HttpMethod.Get, "applications" + blankSearch).Body["items"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "productivity-suggestions/" + Guid.NewGuid()).Status);
        }

        /// <summary>
        /// The BusinessView scheduler's jobs as their triggers fire: turning the daily alert on
        /// schedules the alerts job, whose run mails the admin the report of a user whose yesterday
        /// was unproductive; the retention job removes usage older than the retention period.
        /// </summary>
        [Fact]
        public void SchedulerJobs_DailyAlertMailsTheReport_RetentionRemovesOldUsage()
        {
            // This is yesterday's local midnight converted to UTC, unlike Today, which is UTC
            // midnight. The hour of cards falls on yesterday as the local clock sees it.
            var yesterday = DateTime.Now.Date.AddDays(-1).ToUniversalTime();
            Courier("AddNewRawApplicationActivity", Player, yesterday.AddHours(10), 3600, "cards", "cards.exe", "Cards", "Games", "Cards", null, false);
            Wait(() => Count($@"select count(*) from businessview.""UserDailyApplicationActivities"" where ""UserId"" = {Player}") == 1);
            var cards = Count(@"select ""Id"" from businessview.""Applications"" where ""OriginalFileName"" = 'cards.exe'");
            // Marking cards UnProductive makes Olga's yesterday unproductive.
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Put, $"applications/{cards}", new { productivityType = "UnProductive" }).Status);
            // The row dated 400 days back is there for the retention job to remove.
            var old = Today.AddDays(-400).ToString("yyyy-MM-dd");
            Sql($@"insert into businessview.""UserDailyApplicationActivities"" (""Application_Id"", ""StartOfUnit"", ""UserId"", ""FirstActivity"", ""LastActivity"", ""Duration"")
                values ({cards}, '{old}', {Player}, '{old} 08:00', '{old} 09:00', 3600)");

            // Turning on setting 4 must create triggers for both jobs, and the wait checks that
            // both rows exist.
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Put, "settings/4", new { id = "4", value = "true" }).Status);
            Wait(() => Count("select count(*) from businessview.qrtz_triggers where job_name in ('ProductivityAlerts', 'DataRetention')") == 2);
            // Quartz stores fire times as ticks, so setting every trigger to the current UTC ticks
            // makes them all due at once.
            Sql("update businessview.qrtz_triggers set next_fire_time = " + DateTime.UtcNow.Ticks);

            Wait(() => Directory.Exists(_service.MailFolder) && Directory.GetFiles(_service.MailFolder)
                .Any(f => File.ReadAllText(f).Contains("admin@example.test") && File.ReadAllText(f).Contains("Olga Player")));
            // The count going back to 1 means the old row was removed while yesterday's row was
            // kept.
            Wait(() => Count($@"select count(*) from businessview.""UserDailyApplicationActivities"" where ""UserId"" = {Player}") == 1);
        }

        /// <summary>
        /// The token argument has three cases. "" signs in anew on every call, null sends no token,
        /// and any other string is sent as it is. An empty response body gives a null Body.
        /// </summary>
        private (HttpStatusCode Status, JToken Body) Send(HttpMethod method, string path, object body = null, string token = "")
        {
            using (var http = _service.Client(token == "" ? SignIn() : token))
            {
                var request = new HttpRequestMessage(method, "st/" + path);
                if (body != null)
                {
                    request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
                }

                var response = http.SendAsync(request).Result;
                var text = response.Content.ReadAsStringAsync().Result;
                return (response.StatusCode, text.Length == 0 ? null : JToken.Parse(text));
            }
        }

        /// <summary>The admin's session from BusinessView's own sign-in route.</summary>
        private string SignIn()
        {
            // Passing a null token here keeps Send from calling SignIn again.
            var signIn = Send(HttpMethod.Post, "authentications", new { login = "admin", password = "secret", domain = "local" }, null);
            Assert.Equal(HttpStatusCode.Created, signIn.Status);
            return (string)signIn.Body["token"];
        }

        /// <summary>Calls the service's raw activity Courier module as nVision does, through the stand-in.</summary>
        private JToken Courier(string method, params object[] parameters)
        {
            using (var http = new HttpClient())
            {
                // The method name is appended to the module's full interface name. The parameters
                // are sent as a positional JSON array, and the response text becomes the failure
                // message.
                var response = http.PostAsync($"{_service.NVisionAddress}courier/Tallarel.BusinessView.CourierApi.Modules.IRawUserActivityModule.{method}",
                    new StringContent(JArray.FromObject(parameters).ToString(), Encoding.UTF8, "application/json")).Result;
                var text = response.Content.ReadAsStringAsync().Result;
                Assert.True(response.IsSuccessStatusCode, text);
                return text.Length == 0 ? null : JToken.Parse(text);
            }
        }

        /// <summary>
        /// A new connection is opened for each call, and the whole text, with several statements,
        /// runs as one command.
        /// </summary>
        private void Sql(string sql)
        {
            using (var connection = new NpgsqlConnection(_service.ConnectionString))
            {
                connection.Open();
                new NpgsqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Converts the scalar to an int, so it also reads ids.
        /// </summary>
        private int Count(string sql) => Convert.ToInt32(_service.Scalar(sql));

        /// <summary>
        /// The condition is checked before any sleep. It is then polled every 500 ms, and the test
        /// fails with "timed out" after 120 s.
        /// </summary>
        private static void Wait(Func<bool> done)
        {
            var until = DateTime.UtcNow.AddSeconds(120);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < until, "timed out");
                Thread.Sleep(500);
            }
        }
    }
}
