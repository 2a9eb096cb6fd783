/*
 * Each test drives a change through the HTTP API and checks that a SignalR connection receives the
 * matching event. All tests share the one service started for the "service" collection. A test
 * signs in through StartedService.SignIn, connects a SignalRClient with the session token in the
 * query string and subscribes to a group named by event type plus an id. It then makes the change
 * over HTTP and reads the pushed message. A message carries an "M" list of calls, each with its
 * own "M" method name and "A" arguments, the first argument being the event as JSON text.
 * NextEvent skips unrelated messages, and AddTicket creates the tickets the Helpdesk tests need.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tallarel.BusinessView.SignalR;
using Tallarel.Helpdesk.SignalR;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SignalR
{
    /// <summary>
    /// Clients of the started service's /signalr endpoint, signed in with a session of the nVision
    /// stand-in and admitted by Tallarel.nVision.Web.HttpHost's SignalRAuthorizationAttribute.
    /// </summary>
    [Collection("service")]
    public class ServiceSignalRTests
    {
        private readonly StartedService _service;
        private readonly string _address;

        public ServiceSignalRTests(StartedService service)
        {
            _service = service;
            // Authority keeps only "localhost:PORT", dropping the scheme and the "/api/" path,
            // because SignalRClient.Connect is given the host and port alone.
            _address = new Uri(service.ApiAddress).Authority;
        }

        [Fact]
        public async Task A_BusinessView_settings_change_reaches_the_clients_subscribed_to_it()
        {
            Assert.True(_service.Started);
            var token = _service.SignIn();
            using (var client = await SignalRClient.Connect(_address, "authenticationToken=" + token, nameof(SignalRHubSt)))
            using (var http = _service.Client(token))
            {
                await client.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Subscribe), "SettingsValueChanged");

                // Next(2, 1000) gives a value from 2 to 999, so a matching NewValue below shows
                // this change arrived and not an earlier one.
                var days = new Random().Next(2, 1000).ToString();
                var update = new JObject { ["id"] = "5", ["value"] = days }.ToString();
                // Setting 5 is the one the event below names DataRetentionTime; the hub is
                // expected to push it to every client subscribed to "SettingsValueChanged".
                var response = await http.PutAsync("st/settings/5", new StringContent(update, Encoding.UTF8, "application/json"));
                Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);

                // Takes the first call of the next message received, so the settings event must be
                // the first one pushed after the subscription.
                var call = (await client.Receive())["M"][0];
                Assert.Equal("handleEvent", (string)call["M"]);
                var signalREvent = JObject.Parse((string)call["A"][0]);
                Assert.Equal("DataRetentionTime", (string)signalREvent["Name"]);
                Assert.Equal(days, (string)signalREvent["NewValue"]);
            }
        }

        [Fact]
        public async Task A_change_of_a_users_ticket_reaches_that_user_subscribed_as_an_end_user()
        {
            Assert.True(_service.Started);
            using (var agent = _service.Client(_service.SignIn()))
            {
                using (var requester = await SignalRClient.Connect(_address, "authenticationToken=" + _service.SignIn("eve"), nameof(SignalRHub)))
                {
                    // The ticket is created before subscribing because the group name needs its
                    // id, e.g. "TicketUpdated42".
                    var ticketId = await AddTicket(agent, "eve");
                    await requester.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "TicketUpdated" + ticketId);

                    // The ticket update route takes an array of ids, so this body changes just the
                    // one ticket's status.
                    var update = new JObject { ["ids"] = new JArray(ticketId), ["status"] = "Open" }.ToString();
                    var response = await agent.PutAsync("tickets", new StringContent(update, Encoding.UTF8, "application/json"));
                    Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);

                    // The Helpdesk's handlers run on the event bus's own threads, which wait up to 10 s.
                    var call = (await requester.Receive(30000))["M"][0];
                    Assert.Equal("handleEvent", (string)call["M"]);
                    var signalREvent = JObject.Parse((string)call["A"][0]);
                    // Sent to the end users' copy of the ticket's group, which the hub joined for her role.
                    Assert.Equal("TicketUpdated", (string)signalREvent["EventType"]);
                    Assert.Equal(ticketId, (string)signalREvent["TicketId"]);
                    Assert.Equal("StatusChanged", (string)signalREvent["Events"][0]["Type"]);
                }
            }
        }

        [Fact]
        public async Task A_comment_notification_reaches_its_recipient_live_as_added_then_read_then_not_read()
        {
            Assert.True(_service.Started);
            var token = _service.SignIn("eve");
            // eve's numeric id suffixes her notification groups, e.g. "NotificationAdded7", and is
            // checked against the event's UserId.
            var eve = _service.UserId("eve");
            using (var agent = _service.Client(_service.SignIn()))
            using (var requester = _service.Client(token))
            using (var browser = await SignalRClient.Connect(_address, "authenticationToken=" + token, nameof(SignalRHub)))
            {
                var ticketId = await AddTicket(agent, "eve");
                // All three groups are joined before the comment is posted, so none of the three
                // events can arrive before its subscription.
                foreach (var group in new[] { "NotificationAdded", "NotificationRead", "NotificationNotRead" })
                {
                    await browser.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), group + eve);
                }

                var comment = new JObject { ["content"] = "<p>Cable replaced</p>", ["isInternal"] = false }.ToString();
                var response = await agent.PostAsync($"tickets/{ticketId}/events", new StringContent(comment, Encoding.UTF8, "application/json"));
                Assert.Equal(HttpStatusCode.Created, response.StatusCode);
                // A public comment by the agent on eve's ticket is expected to notify her as the
                // requester; the event's NotificationId feeds the two mark routes below.
                var added = await NextEvent(browser, "NotificationAdded", "NotificationType", "TicketPublicCommentAddedByUser_Requester");
                var id = (string)added["NotificationId"];
                Assert.Equal(eve, (int)added["UserId"]);

                // The mark routes are called with eve's own session, so the read and not-read
                // events come from her action, not the agent's.
                Assert.Equal(HttpStatusCode.NoContent, (await requester.PostAsync($"notifications/{id}/mark-as-read", null)).StatusCode);
                await NextEvent(browser, "NotificationRead", "NotificationId", id);
                Assert.Equal(HttpStatusCode.NoContent, (await requester.PostAsync($"notifications/{id}/mark-as-not-read", null)).StatusCode);
                await NextEvent(browser, "NotificationNotRead", "NotificationId", id);
            }
        }

        [Fact]
        public async Task A_user_may_subscribe_to_her_own_notifications_but_not_to_another_users()
        {
            Assert.True(_service.Started);
            using (var browser = await SignalRClient.Connect(_address, "authenticationToken=" + _service.SignIn("eve"), nameof(SignalRHub)))
            {
                // A non-null "E" in the Invoke reply means the hub refused the subscription: eve
                // may not join admin's group but may join her own.
                Assert.NotNull((await browser.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "NotificationAdded" + _service.UserId("admin")))["E"]);
                Assert.Null((await browser.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "NotificationAdded" + _service.UserId("eve")))["E"]);
            }
        }

        [Fact]
        public async Task Taking_a_categorys_approval_template_away_reaches_the_clients_subscribed_to_the_category()
        {
            Assert.True(_service.Started);
            var token = _service.SignIn();
            using (var admin = _service.Client(token))
            using (var browser = await SignalRClient.Connect(_address, "authenticationToken=" + token, nameof(SignalRHub)))
            {
                // The Guid keeps the category name unique, since every test in the collection
                // shares one database.
                var added = await admin.PostAsync("categories", new StringContent(new JObject { ["name"] = "Purchases " + Guid.NewGuid() }.ToString(), Encoding.UTF8, "application/json"));
                Assert.Equal(HttpStatusCode.Created, added.StatusCode);
                var id = (string)JObject.Parse(await added.Content.ReadAsStringAsync())["id"];
                await browser.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "CategoryUpdated" + id);

                // A null approvalTemplateId takes the template away, which is expected to raise
                // CategoryUpdated for this category's group.
                var update = new JObject { ["approvalTemplateId"] = null }.ToString();
                Assert.Equal(HttpStatusCode.NoContent, (await admin.PutAsync("categories/" + id, new StringContent(update, Encoding.UTF8, "application/json"))).StatusCode);
                await NextEvent(browser, "CategoryUpdated", "CategoryId", id);
            }
        }

        [Fact]
        public async Task A_connection_without_a_session_is_refused()
        {
            Assert.True(_service.Started);
            // An unknown session token must fail the WebSocket handshake itself, not a later hub
            // call.
            await Assert.ThrowsAnyAsync<WebSocketException>(() => SignalRClient.Connect(_address, "authenticationToken=no-such-session", nameof(SignalRHubSt)));
        }

        /// <summary>
        /// The next SignalR event of that type with that value that the client receives, past the
        /// others; the Helpdesk's handlers run on the event bus's own threads, which wait up to 10 s.
        /// </summary>
        private static async Task<JObject> NextEvent(SignalRClient client, string eventType, string name, string value)
        {
            // There is no deadline of its own; the loop ends only on a match or when Receive
            // throws.
            while (true)
            {
                // A message without "M" counts as empty, so it is skipped instead of failing the
                // enumeration.
                foreach (var call in (await client.Receive(30000))["M"] ?? new JArray())
                {
                    var signalREvent = JObject.Parse((string)call["A"][0]);
                    // All three values are compared as strings, so numeric ids such as
                    // NotificationId match the text passed in.
                    if ((string)call["M"] == "handleEvent" && (string)signalREvent["EventType"] == eventType && (string)signalREvent[name] == value)
                    {
                        return signalREvent;
                    }
                }
            }
        }

        /// <summary>A ticket in the default category, opened by the agent for the requester.</summary>
        private async Task<string> AddTicket(HttpClient agent, string requester)
        {
            // requesterId is the numeric Users id, while categoryId is the default category's id
            // read as text.
            var ticket = new JObject
            {
                ["subject"] = "Printer", ["description"] = "It prints nothing.",
                ["categoryId"] = _service.DefaultCategory,
                ["requesterId"] = _service.UserId(requester)
            };
            var response = await agent.PostAsync("tickets", new StringContent(ticket.ToString(), Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            // The created ticket's id comes back as a string so that it can be appended to group
            // names and routes.
            return (string)JObject.Parse(await response.Content.ReadAsStringAsync())["id"];
        }
    }
}
