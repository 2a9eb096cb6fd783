/*
 * Exercises the Helpdesk REST API end to end through a StartedService shared by the "service"
 * collection. Each test signs in one or two users, builds clients with their tokens, and calls
 * routes through Send, which checks the status code and parses the JSON answer. NewTicket opens a
 * ticket in the default category for a requester. Some expectations are read straight from the
 * database through Scalar. Data stays from test to test, so assertions rely on the records each
 * test creates, on Contains and Superset, or on minimum counts instead of exact totals.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk REST API at the started service's RestApiPath, signed in against the nVision
    /// stand-in's logins: "admin" is a Helpdesk administrator, "eve" an end user.
    /// </summary>
    [Collection("service")]
    public class RestApiTests
    {
        private readonly StartedService _service;

        public RestApiTests(StartedService service)
        {
            _service = service;
            // Checking Started in the constructor makes every test fail at once, with a clear
            // cause, if the service did not start.
            Assert.True(service.Started);
        }

        [Fact]
        public async Task SignIn_OpensASessionForTheUser_LogoutEndsIt_TheDomainsAreListedBefore()
        {
            using (var anonymous = _service.Client())
            {
                // The anonymous client can list the sign-in domains, and only "local" is offered.
                Assert.Equal(new[] { "local" }, JArray.Parse(await anonymous.GetStringAsync("domains")).Values<string>());
            }

            var token = _service.SignIn("eve");
            using (var eve = _service.Client(token))
            {
                Assert.Equal("eve", (string)(await Send(eve, HttpMethod.Get, "users/me"))["userName"]);
                // Deleting an authentication that is not the caller's own token gets 400. Deleting
                // her own token gets 204, and after that the same client gets 401.
                Assert.Equal(HttpStatusCode.BadRequest, (await eve.DeleteAsync("authentications/other")).StatusCode);
                Assert.Equal(HttpStatusCode.NoContent, (await eve.DeleteAsync("authentications/" + token)).StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, (await eve.GetAsync("users/me")).StatusCode);
            }
        }

        [Fact]
        public async Task Priorities_AdminAddsThemAfterTheLast_ARepeatedNameAnUnknownIdAndEndUsersAreRefused()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // The highest existing Order is read from the table first, because the seed and
                // earlier tests decide it. The two new priorities are then expected at last + 1
                // and last + 2.
                var last = Convert.ToInt32(_service.Scalar("select max(\"Order\") from helpdesk.\"Priorities\""));
                var first = await Send(admin, HttpMethod.Post, "priorities", new JObject { ["name"] = "Urgent" }, HttpStatusCode.Created);
                var second = await Send(admin, HttpMethod.Post, "priorities", new JObject { ["name"] = "Blocking" }, HttpStatusCode.Created);

                var read = await Send(admin, HttpMethod.Get, "priorities/" + second["id"]);
                Assert.Equal("Blocking", (string)read["name"]);
                Assert.Equal(last + 2, (int)read["order"]);
                Assert.NotEqual((string)first["id"], (string)second["id"]);

                // "Urgent" was just added, so adding it again is refused with 400.
                await Send(admin, HttpMethod.Post, "priorities", new JObject { ["name"] = "Urgent" }, HttpStatusCode.BadRequest);
                // A random Guid stands for an id that does not exist, and it gets 404.
                await Send(admin, HttpMethod.Get, "priorities/" + Guid.NewGuid(), expected: HttpStatusCode.NotFound);
                await Send(eve, HttpMethod.Post, "priorities", new JObject { ["name"] = "Low" }, HttpStatusCode.Forbidden);
            }
        }

        [Fact]
        public async Task Categories_AdminAddsOne_AndReadsItBack()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var added = await Send(admin, HttpMethod.Post, "categories",
                    new JObject { ["name"] = "Printers", ["description"] = "Printing and scanning" }, HttpStatusCode.Created);

                var read = await Send(admin, HttpMethod.Get, "categories/" + added["id"]);
                Assert.Equal("Printers", (string)read["name"]);
                Assert.Equal("Printing and scanning", (string)read["description"]);
            }
        }

        [Fact]
        public async Task CategoryFolders_AFolderIsNotMovedUnderItself()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var folder = await Send(admin, HttpMethod.Post, "category-folders", new JObject { ["name"] = "Hardware" }, HttpStatusCode.Created);

                // Making a folder its own parent is refused with 400.
                await Send(admin, HttpMethod.Put, "category-folders/" + folder["id"], new JObject { ["parentId"] = folder["id"] }, HttpStatusCode.BadRequest);
            }
        }

        [Fact]
        public async Task Tickets_AnAgentOpensOneForARequester_CommentsAndUpdatesIt_TheRequesterReadsIt()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // Admin opens the ticket with eve as requester, and it starts in status New.
                var ticket = await NewTicket(admin, "Printer jam", "Paper stuck in tray 2", _service.UserId("eve"));
                var id = (string)ticket["id"];
                Assert.Equal("New", (string)ticket["status"]);

                var comment = await Send(admin, HttpMethod.Post, $"tickets/{id}/events",
                    new JObject { ["content"] = "Tray 2 opened", ["isInternal"] = false }, HttpStatusCode.Created);
                Assert.Equal("Tray 2 opened", (string)comment["content"]);
                // The bulk update route takes an array of ids and changes status and assignee on
                // every listed ticket.
                await Send(admin, HttpMethod.Put, "tickets",
                    new JObject { ["ids"] = new JArray(id), ["status"] = "Open", ["assigneeId"] = _service.UserId("admin") }, HttpStatusCode.NoContent);

                // Eve, as requester, reads the ticket and sees the status admin set.
                var read = await Send(eve, HttpMethod.Get, "tickets/" + id);
                Assert.Equal("Printer jam", (string)read["subject"]);
                Assert.Equal("Open", (string)read["status"]);
                Assert.Equal(_service.UserId("eve"), (int)read["requester"]["id"]);
            }
        }

        [Fact]
        public async Task TicketEvents_TheRequesterListsTheEventsOfHerTickets_NotThoseOfOthers()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var hers = (string)(await NewTicket(admin, "Scanner", "It scans nothing", _service.UserId("eve")))["id"];
                var other = (string)(await NewTicket(admin, "Monitor", "It flickers", _service.UserId("admin")))["id"];
                await Send(admin, HttpMethod.Post, $"tickets/{hers}/events",
                    new JObject { ["content"] = "Cable replaced", ["isInternal"] = false }, HttpStatusCode.Created);

                // filter.ticketId limits the list to one ticket. Every item must belong to it, and
                // the new comment must be among them.
                var events = await Send(eve, HttpMethod.Get, $"ticket-events?offset=0&limit=50&filter.ticketId={hers}");
                Assert.Contains("CommentAdded", events["items"].Select(e => (string)e["type"]));
                Assert.All(events["items"], e => Assert.Equal(hers, (string)e["ticketId"]));

                // Without a filter, eve's list (up to 500 items) has her ticket's events but none
                // from the ticket whose requester is admin.
                var all = await Send(eve, HttpMethod.Get, "ticket-events?offset=0&limit=500");
                Assert.DoesNotContain(other, all["items"].Select(e => (string)e["ticketId"]));
                Assert.Contains(hers, all["items"].Select(e => (string)e["ticketId"]));
            }
        }

        [Fact]
        public async Task Automations_TheAdminAddsARule_AndGetsItBackPresented_BesideTheSeededOnes()
        {
            // The Critical priority's id is read from the database and sent as a string argument
            // of the action.
            var critical = _service.Scalar("select \"Id\" from helpdesk.\"Priorities\" where \"Name\" = 'Critical'").ToString();
            using (var admin = _service.Client(_service.SignIn()))
            {
                var rule = await Send(admin, HttpMethod.Post, "automations", new JObject
                {
                    ["subject"] = "Toner first",
                    ["isActive"] = true,
                    ["quantifier"] = "All",
                    ["automationTrigger"] = "AfterCreation",
                    ["conditions"] = new JArray(new JObject { ["type"] = "TicketDescription", ["operator"] = "ContainsAny", ["argument"] = "toner" }),
                    ["actions"] = new JArray(new JObject { ["type"] = "SetTicketPriority", ["argument"] = critical }),
                }, HttpStatusCode.Created);

                Assert.Equal("Toner first", (string)rule["subject"]);
                Assert.Equal("ContainsAny", (string)rule["conditions"].Single()["operator"]);
                // The action argument comes back expanded into the priority object, so its name
                // can be read.
                Assert.Equal("Critical", (string)rule["actions"].Single()["argument"]["name"]);

                // A subject condition with no argument has no terms, on creation as on update.
                rule = await Send(admin, HttpMethod.Post, "automations", new JObject
                {
                    ["subject"] = "No subject terms", ["isActive"] = false, ["quantifier"] = "All", ["automationTrigger"] = "AfterCreation",
                    ["conditions"] = new JArray(new JObject { ["type"] = "TicketSubject", ["operator"] = "ContainsAll", ["argument"] = null }),
                    ["actions"] = new JArray(new JObject { ["type"] = "SetTicketPriority", ["argument"] = critical }),
                }, HttpStatusCode.Created);
                Assert.Equal("", (string)rule["conditions"].Single()["argument"]);

                // The list holds the approval automation the fresh database was seeded with.
                var all = await Send(admin, HttpMethod.Get, "automations?offset=0&limit=500");
                Assert.Contains(all["items"], a => a["conditions"].Any(c => (string)c["type"] == "ApprovalPath"));
                // A request with no query string lists them too.
                Assert.NotEmpty((await Send(admin, HttpMethod.Get, "automations"))["items"]);
            }
        }

        [Fact]
        public async Task Users_TheHelpdeskUsersAreListed()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var users = await Send(admin, HttpMethod.Get, "users?offset=0&limit=50");
                // Superset, because other users may exist beside the two sign-in names.
                Assert.Superset(new[] { "admin", "eve" }.ToHashSet(), users["items"].Select(u => (string)u["userName"]).ToHashSet());
            }
        }

        [Fact]
        public async Task Articles_APublishedArticleIsReadBack_AndCounted()
        {
            var category = _service.DefaultCategory;
            using (var admin = _service.Client(_service.SignIn()))
            {
                var added = await Send(admin, HttpMethod.Post, "articles", new JObject
                {
                    ["categoryId"] = category,
                    ["title"] = "Clearing a paper jam",
                    ["content"] = "<p>Open tray 2.</p>",
                    ["status"] = "Published",
                }, HttpStatusCode.Created);

                var read = await Send(admin, HttpMethod.Get, "articles/" + added["id"]);
                Assert.Equal("Clearing a paper jam", (string)read["title"]);
                // At least one published article, since earlier tests may have added more.
                Assert.True((int)(await Send(admin, HttpMethod.Get, "articles/stats"))["byStatus"]["published"] >= 1);
            }
        }

        [Fact]
        public async Task Articles_ADraftLinkedInACommentIsNamedToTheAdmin_AndHiddenFromTheRequester()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var draft = await Send(admin, HttpMethod.Post, "articles", new JObject
                {
                    ["categoryId"] = _service.DefaultCategory, ["title"] = "Toner stock", ["content"] = "<p>Soon.</p>", ["status"] = "Draft",
                }, HttpStatusCode.Created);
                var id = (string)(await NewTicket(admin, "Toner", "Out of toner", _service.UserId("eve")))["id"];

                var comment = await Send(admin, HttpMethod.Post, $"tickets/{id}/events",
                    new JObject { ["content"] = "See the article", ["isInternal"] = false, ["articles"] = new JArray(draft["id"]) }, HttpStatusCode.Created);
                // The admin's answer names the linked draft.
                Assert.Equal("Toner stock", (string)comment["articles"].Single()["title"]);

                var events = await Send(eve, HttpMethod.Get, $"ticket-events?offset=0&limit=50&filter.ticketId={id}");
                // The same link listed for eve has an empty title, so the draft is not shown to
                // the requester.
                Assert.Equal("", (string)events["items"].Single(e => (string)e["type"] == "CommentAdded")["articles"].Single()["title"]);
            }
        }

        [Fact]
        public async Task Reports_TheCurrentTicketsSummaryIsDemanded_AndReadWhenFinished()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                // The report is created with finishDate still null and finishes later.
                var report = await Send(admin, HttpMethod.Post, "reports/current-tickets", new JObject
                {
                    ["reportType"] = "CurrentTicketsSummary",
                    ["allAssignees"] = true, ["unassigned"] = true, ["allCategories"] = true,
                    ["allPriorities"] = true, ["allDepartments"] = true, ["noDepartments"] = true,
                }, HttpStatusCode.Created);

                var read = report;
                // The test polls every 500 ms, up to 60 times (about 30 seconds). If the report is
                // still unfinished after that, the status assertion below fails.
                for (var i = 0; i < 60 && read["finishDate"].Type == JTokenType.Null; i++)
                {
                    await Task.Delay(500);
                    read = await Send(admin, HttpMethod.Get, "reports/" + report["id"]);
                }

                Assert.Equal("Finished", (string)read["reportStatus"]);
                // The result is a JSON string inside the JSON answer, so it is parsed a second
                // time. The first item's identifier is "sum".
                Assert.Equal("sum", (string)JObject.Parse((string)read["result"])["items"][0]["identifier"]);
            }
        }

        [Fact]
        public async Task Reports_TheCurrentTicketsByDepartment_CountTheTicketsWithoutDepartmentInTheirOwnRow()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var read = await Send(admin, HttpMethod.Post, "reports/current-tickets", new JObject
                {
                    ["reportType"] = "CurrentTicketsDepartments",
                    ["allAssignees"] = true, ["allCategories"] = true, ["allPriorities"] = true,
                    ["allDepartments"] = true, ["noDepartments"] = true,
                }, HttpStatusCode.Created);

                // Here read starts as the created report itself and also supplies the id for each
                // poll.
                for (var i = 0; i < 60 && read["finishDate"].Type == JTokenType.Null; i++)
                {
                    await Task.Delay(500);
                    read = await Send(admin, HttpMethod.Get, "reports/" + read["id"]);
                }

                // The report's "additionally" section must contain the row with identifier
                // "unassigned".
                Assert.Contains(JObject.Parse((string)read["result"])["additionally"], row => (string)row["identifier"] == "unassigned");
            }
        }

        [Fact]
        public async Task Views_TheAgentViewsAreVisible_WithTheirTicketCounts()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var views = (await Send(admin, HttpMethod.Get, "views/visible"))["items"];
                Assert.Contains("AllTickets", views.Select(v => (string)v["viewType"]));

                var stats = await Send(admin, HttpMethod.Get, "views/visible/stats");
                // The stats answer is an object keyed by view id. Its keys must be exactly the ids
                // of the visible views, compared after sorting.
                Assert.Equal(views.Select(v => (string)v["id"]).OrderBy(v => v), stats.Properties().Select(p => p.Name).OrderBy(p => p));
            }
        }

        /// <summary>A ticket in the default category, opened by an agent for the requester.</summary>
        private Task<JObject> NewTicket(HttpClient agent, string subject, string description, int requester) =>
            Send(agent, HttpMethod.Post, "tickets", new JObject
            {
                ["subject"] = subject,
                ["description"] = description,
                ["categoryId"] = _service.DefaultCategory,
                ["requesterId"] = requester,
            }, HttpStatusCode.Created);

        /// <summary>Sends the request, checks its status and reads the JSON answer (null when empty).</summary>
        internal static async Task<JObject> Send(HttpClient client, HttpMethod method, string path, JObject body = null,
            HttpStatusCode expected = HttpStatusCode.OK)
        {
            // Without a body the request has no content.
            var request = new HttpRequestMessage(method, path)
            {
                Content = body == null ? null : new StringContent(body.ToString(), Encoding.UTF8, "application/json")
            };
            var response = await client.SendAsync(request);
            var text = await response.Content.ReadAsStringAsync();
            // The failure message carries the numeric status and the response text.
            Assert.True(expected == response.StatusCode, $"{method} {path}: {(int)response.StatusCode} {text}");
            // An empty answer, such as a 204, gives null, so callers only index results of routes
            // that return a body.
            return string.IsNullOrEmpty(text) ? null : JObject.Parse(text);
        }
    }
}
