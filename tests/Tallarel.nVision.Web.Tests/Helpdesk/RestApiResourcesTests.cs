using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;
using static Tallarel.nVision.Web.Tests.Helpdesk.RestApiTests;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk REST API's files, devices, notifications and settings, diagnostics, and views
    /// and filters at the started service ("admin" a Helpdesk administrator, "eve" an end user).
    /// </summary>
    [Collection("service")]
    public class RestApiResourcesTests
    {
        private readonly StartedService _service;

        /// <summary>
        /// The "service" collection shares one started service across these classes. The assertion
        /// stops the tests early when it failed to start.
        /// </summary>
        public RestApiResourcesTests(StartedService service)
        {
            _service = service;
            Assert.True(service.Started);
        }

        [Fact]
        public async Task Files_AnUploadIsReadBack_ExecutablesAreRefused_TheUploaderDeletesItUnlessItIsAttached()
        {
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var loose = await Upload(eve, "notes.txt", "toner low");
                Assert.Equal("text/plain", (string)loose["contentType"]);
                Assert.Equal("toner low", await eve.GetStringAsync($"files/{loose["id"]}/content"));
                // Content is served both under the id and under the file's own name.
                Assert.Equal("toner low", await eve.GetStringAsync($"files/{loose["id"]}/notes.txt"));
                // A file named .exe is refused with 400.
                await Send(eve, HttpMethod.Post, "files/single", new JObject { ["name"] = "setup.exe", ["data"] = "TVqQAAMAAAAEAAAA" }, HttpStatusCode.BadRequest);

                var attached = await Upload(eve, "log.txt", "paper jam at 9");
                await Send(eve, HttpMethod.Post, "tickets", new JObject
                {
                    ["subject"] = "Jammed", ["description"] = "See the log", ["categoryId"] = _service.DefaultCategory, ["attachments"] = new JArray(attached["id"]),
                }, HttpStatusCode.Created);
                // Once attached to a ticket, the file can no longer be deleted by its uploader.
                await Send(eve, HttpMethod.Delete, "files/" + attached["id"], expected: HttpStatusCode.Forbidden);
                await Send(eve, HttpMethod.Delete, "files/" + loose["id"], expected: HttpStatusCode.NoContent);
                await Send(eve, HttpMethod.Get, "files/" + loose["id"], expected: HttpStatusCode.NotFound);
            }
        }

        [Fact]
        public async Task Devices_AgentsListThemInTheirDepartment_AndReadTheirUserSessions_VncNeedsItsPermission_EndUsersMayNotList()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // Only the first 50 devices are read, so "Workstation 1" must be among them.
                var device = (await Send(admin, HttpMethod.Get, "devices?offset=0&limit=50"))["items"].Single(d => (string)d["name"] == "Workstation 1");
                Assert.Equal("Headquarters", (string)device["department"]["name"]);
                Assert.Equal("admin", (string)(await Send(admin, HttpMethod.Get, $"devices/{device["id"]}/user-sessions"))["sessions"][0]["userName"]);
                // Even the administrator gets 403 here without the VNC permission.
                await Send(admin, HttpMethod.Put, $"devices/{device["id"]}/set-vnc-session-mode", new JObject { ["sessionMode"] = "View" }, HttpStatusCode.Forbidden);

                await Send(eve, HttpMethod.Get, "devices?offset=0&limit=50", expected: HttpStatusCode.Forbidden);
                // An unknown device id answers 404 to the end user, not 403.
                await Send(eve, HttpMethod.Get, "devices/999999", expected: HttpStatusCode.NotFound);
            }
        }

        [Fact]
        public async Task NotificationsAndSettings_TheAdminSwitchesAGroupOff_TheRequesterMarksHerStatusNotificationReadAndUnread()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                Assert.Equal("Helpdesk", (string)(await Send(eve, HttpMethod.Get, "settings"))["appearance"]["helpdeskName"]);
                Assert.True((DateTime)(await Send(eve, HttpMethod.Get, "settings/helpdesk-installation-date"))["date"] > DateTime.UtcNow.AddDays(-1));
                // Updating settings answers 201. The group is switched back on two calls later,
                // because the service and its settings are shared with other tests.
                await Send(admin, HttpMethod.Put, "settings/notifications", new JObject { ["subjectChanged"] = false }, HttpStatusCode.Created);
                Assert.False((bool)(await Send(admin, HttpMethod.Get, "settings/notifications"))["subjectChanged"]);
                await Send(admin, HttpMethod.Put, "settings/notifications", new JObject { ["subjectChanged"] = true }, HttpStatusCode.Created);
                await Send(eve, HttpMethod.Get, "settings/notifications", expected: HttpStatusCode.Forbidden);

                var ticket = await NewTicket(admin, "Keyboard", "Keys stick");
                // The notification is written asynchronously, so the database is polled below.
                // Recipient 2 is "eve", the requester set by NewTicket.
                await Send(admin, HttpMethod.Put, "tickets", new JObject { ["ids"] = new JArray(ticket["id"]), ["status"] = "Open" }, HttpStatusCode.NoContent);
                var query = "from helpdesk.\"Notifications\" where \"RecipientId\" = 2 and \"TicketNotification_TicketDisplayId\" = " + ticket["displayId"];
                var notification = _service.Scalar("select \"Id\" " + query);
                // Polls at most 120 times, 500 ms apart, which is about 60 seconds.
                for (var i = 0; i < 120 && notification == null; i++)
                {
                    await Task.Delay(500);
                    notification = _service.Scalar("select \"Id\" " + query);
                }

                Assert.NotNull(notification);
                // The administrator is not the recipient, so her notification is not found for
                // him.
                await Send(admin, HttpMethod.Post, $"notifications/{notification}/mark-as-read", expected: HttpStatusCode.NotFound);
                await Send(eve, HttpMethod.Post, $"tickets/{ticket["displayId"]}/notifications/mark-as-read", expected: HttpStatusCode.NoContent);
                Assert.Equal(true, _service.Scalar("select \"IsRead\" " + query));
                await Send(eve, HttpMethod.Post, $"notifications/{notification}/mark-as-not-read", expected: HttpStatusCode.NoContent);
                Assert.Equal(false, _service.Scalar("select \"IsRead\" " + query));
            }
        }

        [Fact]
        public async Task Diagnostics_TheAdminReadsTheEventBusCountsAndTimeline_EndUsersMayNot()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // Read before the new ticket, so the later count must be strictly higher.
                var before = (int)(await Send(admin, HttpMethod.Get, "diagnostics/event-bus"))["totalBusEventsCount"];
                await NewTicket(admin, "Projector", "No signal");
                Assert.True((int)(await Send(admin, HttpMethod.Get, "diagnostics/event-bus"))["totalBusEventsCount"] > before);

                // Round-trip ("o") timestamps for a one-hour window ending now.
                var start = DateTime.UtcNow.AddHours(-1).ToString("o");
                var timeline = await Send(admin, HttpMethod.Get, $"diagnostics/event-bus/bus-events-timeline?interval=Minute&start={start}&stop={DateTime.UtcNow:o}");
                // The response is a serialised pair, with its two parts named item1 and item2.
                Assert.Equal("Minute", (string)timeline["item1"]["interval"]);
                Assert.True(timeline["item2"].Sum(s => (long)s["creations"]) > 0);
                Assert.True((int)(await Send(admin, HttpMethod.Get, "diagnostics/email"))["unsent"] >= 0);
                // Without a limit in the query, the failed-event list reports a limit of 10.
                Assert.Equal(10, (int)(await Send(admin, HttpMethod.Get, "diagnostics/event-bus/failed-handler-events"))["limit"]);

                await Send(eve, HttpMethod.Get, "diagnostics/event-bus", expected: HttpStatusCode.Forbidden);
            }
        }

        [Fact]
        public async Task ViewsAndFilters_ACustomViewCountsTheTicketsItsConditionMatches_EndUsersGetTheirOwnFilters()
        {
            // A fresh word per run, so exactly one ticket matches the view even on a service that
            // already holds tickets from other tests.
            var word = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var view = (string)(await Send(admin, HttpMethod.Post, "views", new JObject
                {
                    ["name"] = "Scanners", ["viewType"] = "Custom",
                    ["conditions"] = new JArray(new JObject { ["subject"] = "Subject", ["operator"] = "ContainsAtLeastOne", ["argument"] = word }),
                }, HttpStatusCode.Created))["id"];
                await NewTicket(admin, "Scanner " + word, "Blank pages");

                Assert.Equal(word, (string)(await Send(admin, HttpMethod.Get, "views/" + view))["conditions"][0]["argument"]);
                // View statistics are keyed by the view's id.
                Assert.Equal(1, (int)(await Send(admin, HttpMethod.Get, "views/visible/stats"))[view]);
                var statusNew = (string)JArray.Parse(await admin.GetStringAsync("filters/ticket"))
                    .Single(g => (string)g["filterType"] == "Status")["filters"].Single(f => (string)f["value"] == "New")["id"];
                // Within the view, the "New" status filter counts the one new ticket.
                Assert.Equal(1, (int)(await Send(admin, HttpMethod.Get, "filters/ticket/stats?viewId=" + view))[statusNew]);

                var groups = JArray.Parse(await eve.GetStringAsync("filters/notification"));
                // The end user's notification subject filters are exactly these two, in this
                // order.
                Assert.Equal(new[] { "Tickets", "Watchers" }, groups.Single(g => (string)g["filterType"] == "Subject")["filters"].Select(f => (string)f["value"]));
                // An unknown filter type answers 400.
                await Send(eve, HttpMethod.Get, "filters/printers", expected: HttpStatusCode.BadRequest);
            }
        }

        /// <summary>A ticket in the default category, opened by the agent for "eve".</summary>
        private Task<JObject> NewTicket(HttpClient agent, string subject, string description) =>
            Send(agent, HttpMethod.Post, "tickets", new JObject
            {
                ["subject"] = subject, ["description"] = description, ["categoryId"] = _service.DefaultCategory, ["requesterId"] = 2,
            }, HttpStatusCode.Created);

        /// <summary>
        /// The text is sent as Base64 of its UTF-8 bytes.
        /// </summary>
        private static Task<JObject> Upload(HttpClient client, string name, string text) =>
            Send(client, HttpMethod.Post, "files/single", new JObject { ["name"] = name, ["data"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) }, HttpStatusCode.Created);
    }
}
