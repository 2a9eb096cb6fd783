/*
 * Integration tests against a running service shared through the "service" collection. Call posts
 * a JSON array of arguments to a module route on the host's courier endpoint and parses the JSON
 * answer. AddTicket and Post use REST clients from SignIn, Scalar reads the database directly, and
 * CourierCall finds the outbound calls the service made. Work that completes asynchronously, such
 * as the statistics job and comment notifications, is polled up to 30 times, one second apart.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk's Courier modules as nVision calls them on the started service, each checked by
    /// its answer or by what it leaves in the database, and the calls the service makes of nVision's.
    /// </summary>
    [Collection("service")]
    public class CourierModuleTests
    {
        /// <summary>
        /// Prefix of every module route; Call appends "Interface.Method".
        /// </summary>
        private const string Modules = "Tallarel.Helpdesk.CourierApi.Modules.";
        private readonly StartedService _service;

        public CourierModuleTests(StartedService service)
        {
            _service = service;
        }

        [Fact]
        public void AnyPublishedArticleExist_AnswersFromTheDatabase_TrueOnceAnArticleIsPublished()
        {
            Assert.True(_service.Started);
            // Counts published, non-deleted articles, comparing Status to the enum's integer
            // value. The first answer is expected to equal count > 0, whatever earlier tests have
            // left.
            var published = (long)_service.Scalar($"select count(*) from helpdesk.\"Articles\" where \"Status\" = {(int)ArticleStatus.Published} and not \"Deleted\"");
            Assert.Equal(published > 0, (bool)Call("IArticleModule.AnyPublishedArticleExist"));

            using (var admin = _service.Client(_service.SignIn()))
            {
                var article = new JObject
                {
                    ["title"] = "Restart the printer", ["content"] = "<p>Switch it off and on.</p>", ["status"] = (int)ArticleStatus.Published,
                    ["categoryId"] = _service.DefaultCategory
                };
                // After the admin publishes an article through REST, at least one published
                // article exists, so the second answer must be true.
                Assert.Equal(HttpStatusCode.Created, Post(admin, "articles", article).StatusCode);
            }

            Assert.True((bool)Call("IArticleModule.AnyPublishedArticleExist"));
        }

        [Fact]
        public void NotifySettingsChanged_IsAnswered()
        {
            Assert.True(_service.Started);

            // A module method with nothing to return answers JSON null.
            Assert.Equal(JTokenType.Null, Call("ISettingsModule.NotifySettingsChanged").Type);
        }

        /// <summary>The statistics nVision reads are what the statistics job counted when its trigger last fired.</summary>
        [Fact]
        public void GetStatisticsData_AnswersWhatTheStatisticsJobCounted()
        {
            Assert.True(_service.Started);
            AddTicket("Printer jammed", "Tray 2.");
            // Counts every ticket in the table, including those added by other tests, after adding
            // one here.
            var tickets = Convert.ToInt32(_service.Scalar("select count(*) from helpdesk.\"Tickets\""));

            // The count shows up only after the fired job has run.
            _service.FireHelpdeskJob("StatisticsRunner");
            // Walks db, count, Tickets with case-insensitive names; yields null if any level is
            // missing.
            int? Counted() => (int?)Property(Property(Property(Call("IStatisticsModule.GetStatisticsData"), "db"), "count"), "Tickets");
            // Stops early once the answer equals the database count, or after 30 tries.
            for (var i = 0; i < 30 && Counted() != tickets; i++)
            {
                Thread.Sleep(1000);
            }

            Assert.Equal(tickets, Counted());
        }

        [Fact]
        public void UnreadCommentNotificationOfTheRequester_IsListedUntilMarkedAsRead()
        {
            Assert.True(_service.Started);
            var ticket = AddTicket("Monitor flickers", "Since Monday.");
            using (var admin = _service.Client(_service.SignIn()))
            {
                var comment = new JObject { ["content"] = "<p>Cable replaced</p>", ["isInternal"] = false };
                // The admin's public comment on a ticket whose requester is user 2.
                Assert.Equal(HttpStatusCode.Created, Post(admin, $"tickets/{ticket}/events", comment).StatusCode);
            }

            // Notifications carry the display number, not the id string, so it is read from the
            // row for matching.
            var displayId = Convert.ToInt32(_service.Scalar($"select \"DisplayId\" from helpdesk.\"Tickets\" where \"Id\" = '{ticket}'"));
            JToken unread = null;
            for (var i = 0; i < 30 && unread == null; i++)
            {
                // First attempt without waiting, then one second between attempts.
                Thread.Sleep(i == 0 ? 0 : 1000);
                // Keeps the notification of user 2 for this ticket, if it is there yet.
                unread = Call("ITicketModule.GetUnreadTicketCommentNotificationForUser", 2).SingleOrDefault(n => (int)Property(n, "ticketDisplayId") == displayId);
            }

            Assert.NotNull(unread);
            Assert.Equal("Monitor flickers", (string)Property(unread, "ticketSubject"));
            Assert.Equal(2, (int)Property(unread, "requesterId"));

            // A notification may list several ids; each is marked read by its own call.
            foreach (var id in Property(unread, "ticketNotificationIds"))
            {
                Call("ITicketModule.MarkTicketCommentNotificationAsRead", 2, (string)id);
            }

            // After marking, no unread notification for this ticket remains.
            Assert.DoesNotContain(((JArray)Call("ITicketModule.GetUnreadTicketCommentNotificationForUser", 2)),
                n => (int)Property(n, "ticketDisplayId") == displayId);
        }

        /// <summary>
        /// nVision's agent is handed the requester's notification of a public comment, and told when
        /// she read it.
        /// </summary>
        [Fact]
        public void CommentNotificationOfTheRequester_IsHandedToNVision_AndItsReadingToo()
        {
            Assert.True(_service.Started);
            var ticket = AddTicket("Keyboard sticks", "The space bar.");
            var displayId = Convert.ToInt32(_service.Scalar($"select \"DisplayId\" from helpdesk.\"Tickets\" where \"Id\" = '{ticket}'"));
            using (var admin = _service.Client(_service.SignIn()))
            {
                var comment = new JObject { ["content"] = "<p>Cleaned</p>", ["isInternal"] = false };
                Assert.Equal(HttpStatusCode.Created, Post(admin, $"tickets/{ticket}/events", comment).StatusCode);
            }

            // The outbound call's arguments are positional: 0 is the recipient, 1 the requester
            // id, 2 the subject, 3 the display number and 4 the notification id used below.
            var added = _service.CourierCall("ITicketsRemoteModule.NotifyNewTicketCommentNotificationAdded", a => (int)a[0] == 2 && (int)a[3] == displayId);
            Assert.NotNull(added);
            Assert.Equal((2, "Keyboard sticks"), ((int)added[1], (string)added[2]));

            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // The requester marks the ticket's notifications read through REST; 204 is
                // expected.
                Assert.Equal(HttpStatusCode.NoContent, eve.PostAsync($"tickets/{displayId}/notifications/mark-as-read", null).Result.StatusCode);
            }

            // The read notice must name the same user and the same notification id that was handed
            // over.
            Assert.NotNull(_service.CourierCall("ITicketsRemoteModule.NotificationRead", a => (int)a[0] == 2 && (string)a[1] == (string)added[4]));
        }

        /// <summary>
        /// A user that nVision tells of is taken into the Helpdesk's users (the Interoperability
        /// schema's) when it is not there yet, changed when it is, and marked deleted when nVision
        /// tells of the deletion.
        /// </summary>
        [Fact]
        public void NotifyUserChangedAndDeleted_AddUpdateAndRemoveTheHelpdeskUser()
        {
            Assert.True(_service.Started);
            // The data file holds the answers given to the service's outbound calls. It is read
            // first and written back in finally, even if an assertion fails.
            var original = File.ReadAllText(_service.DataFile);
            try
            {
                var data = JObject.Parse(original);
                var users = (JArray)data["courier"]["IUserRemoteModule.GetUsers"];
                // Copies the first user's entry so the new user has every field, then overrides
                // id, names and mail.
                var zoe = (JObject)users[0].DeepClone();
                zoe["id"] = 3;
                zoe["userName"] = "zoe";
                zoe["fullName"] = "Zoe";
                zoe["email"] = "zoe@example.test";
                users.Add(zoe);
                File.WriteAllText(_service.DataFile, data.ToString());
                // The service is expected to fetch the user list from the edited file and add a
                // row with id 3.
                Call("IUserChangeNotificationsModule.NotifyUserChanged", 3);
                Assert.Equal("zoe", _service.Scalar("select \"UserName\" from interoperability.\"Users\" where \"Id\" = 3 and not \"Deleted\""));

                zoe["fullName"] = "Zoe Zimmer";
                File.WriteAllText(_service.DataFile, data.ToString());
                Call("IUserChangeNotificationsModule.NotifyUserChanged", 3);
                // Only the full name changed, and the same row, still not deleted, now holds it.
                Assert.Equal("Zoe Zimmer", _service.Scalar("select \"FullName\" from interoperability.\"Users\" where \"Id\" = 3 and not \"Deleted\""));

                Call("IUserChangeNotificationsModule.NotifyUserDeleted", 3);
                // Deletion flags the row through Deleted rather than removing it.
                Assert.Equal(true, _service.Scalar("select \"Deleted\" from interoperability.\"Users\" where \"Id\" = 3"));
            }
            finally
            {
                File.WriteAllText(_service.DataFile, original);
            }
        }

        /// <summary>Calls the Helpdesk's Courier module method as nVision does; its answer.</summary>
        private JToken Call(string method, params object[] parameters)
        {
            // A new HttpClient per call. Each call blocks on Result.
            using (var http = new HttpClient())
            {
                // Arguments go in order as a JSON array, sent as UTF-8 text without a JSON media
                // type.
                var answer = http.PostAsync(_service.NVisionAddress + "courier/" + Modules + method,
                    new StringContent(new JArray(parameters).ToString(), Encoding.UTF8)).Result;
                var content = answer.Content.ReadAsStringAsync().Result;
                // On failure, the message is the answer's body.
                Assert.True(answer.IsSuccessStatusCode, content);
                return JToken.Parse(content);
            }
        }

        /// <summary>A ticket of eve in the default category, opened by the admin through REST; its id.</summary>
        private string AddTicket(string subject, string description)
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var response = Post(admin, "tickets", new JObject
                {
                    ["subject"] = subject, ["description"] = description, ["categoryId"] = _service.DefaultCategory, ["requesterId"] = 2
                });
                Assert.Equal(HttpStatusCode.Created, response.StatusCode);
                // The id is read from the body of the 201 response.
                return (string)JObject.Parse(response.Content.ReadAsStringAsync().Result)["id"];
            }
        }

        /// <summary>The value of the name in the object, whatever the case of the name; null if none.</summary>
        private static JToken Property(JToken token, string name) => (token as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Blocks on the response and sends the body as UTF-8 application/json.
        /// </summary>
        private static HttpResponseMessage Post(HttpClient client, string route, JObject body) =>
            client.PostAsync(route, new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result;
    }
}
