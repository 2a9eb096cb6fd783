/*
 * Exercises the Helpdesk chat, file and daily ticket statistics routes through the HTTP clients of
 * a shared StartedService. Each test signs in, sends its requests through Send, which checks the
 * status code and returns the response, and reads JSON bodies with Json. Both helpers block on
 * .Result, so the tests run synchronously. The service and its data are shared by every class in
 * the "service" collection, so each test creates the rooms, messages and files it checks.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk chat, files and daily ticket statistics routes through the started service,
    /// signed in as "admin" (user 1); "eve" (user 2) is the other party.
    /// </summary>
    [Collection("service")]
    public class ChatRestApiTests
    {
        /// <summary>
        /// One service instance serves the whole collection. Rooms and messages left by one test
        /// are still there in the next.
        /// </summary>
        private readonly StartedService _service;

        public ChatRestApiTests(StartedService service) => _service = service;

        [Fact]
        public void Chat_RoomAndPrivateMessages_AreSentAndRead_AndAFavoriteComesAndGoes()
        {
            // Checking Started first makes a failed start show up as this assertion instead of as
            // connection errors further down.
            Assert.True(_service.Started);
            using (var http = _service.Client(_service.SignIn()))
            {
                // membersToAdd holds user 2 (eve). The new room's id is read from the 201 response
                // body and used in the routes that follow.
                var room = (string)Json(Send(http, HttpMethod.Post, "chat/rooms", new JObject { ["title"] = "Ops", ["membersToAdd"] = new JArray(2) }, HttpStatusCode.Created))["id"];
                Send(http, HttpMethod.Post, $"chat/rooms/{room}/send-message", new JObject { ["content"] = "Server restart at noon" }, HttpStatusCode.Created);
                Assert.Equal("Ops", (string)Json(Send(http, HttpMethod.Get, $"chat/rooms/{room}", null, HttpStatusCode.OK))["title"]);

                var message = (string)Json(Send(http, HttpMethod.Post, "chat/users/2/send-message", new JObject { ["content"] = "Lunch at one?" }, HttpStatusCode.Created))["id"];
                Assert.Equal("Lunch at one?", (string)Json(Send(http, HttpMethod.Get, $"chat/messages/{message}", null, HttpStatusCode.OK))["content"]);
                // The count is exactly one. This only holds while nothing else in the collection
                // sends a private message between admin and user 2.
                Assert.Equal(1, (int)Json(Send(http, HttpMethod.Get, "chat/users/2/messages", null, HttpStatusCode.OK))["total"]);

                Send(http, HttpMethod.Post, "chat/favorites", new JObject { ["favoriteUserId"] = 2 }, HttpStatusCode.Created);
                // The delete carries its JSON body too; Send attaches a body for any method when
                // one is given.
                Send(http, HttpMethod.Delete, "chat/favorites", new JObject { ["favoriteUserId"] = 2 }, HttpStatusCode.NoContent);
            }
        }

        [Fact]
        public void RoomMessage_ReadByEve_AlsoMarksTheEarlierOnesRead_ThroughTheEventBus()
        {
            Assert.True(_service.Started);
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var room = (string)Json(Send(admin, HttpMethod.Post, "chat/rooms", new JObject { ["title"] = "Desk", ["membersToAdd"] = new JArray(2) }, HttpStatusCode.Created))["id"];
                Send(admin, HttpMethod.Post, $"chat/rooms/{room}/send-message", new JObject { ["content"] = "First" }, HttpStatusCode.Created);
                var last = (string)Json(Send(admin, HttpMethod.Post, $"chat/rooms/{room}/send-message", new JObject { ["content"] = "Second" }, HttpStatusCode.Created))["id"];
                // The body is searched as raw text for the room id, so it only proves the id
                // appears somewhere in eve's list of rooms with new messages.
                Assert.Contains(room, Send(eve, HttpMethod.Get, "chat/rooms/with-new-messages", null, HttpStatusCode.OK).Content.ReadAsStringAsync().Result);

                // Only the last of the two messages is marked read explicitly.
                Send(eve, HttpMethod.Post, $"chat/rooms/messages/{last}/set-as-read", null, HttpStatusCode.NoContent);

                // The test expects the earlier message to be marked read later, not in the
                // set-as-read call itself. It polls once a second and fails with the message below
                // if the room is still listed after 60 seconds.
                var deadline = DateTime.UtcNow.AddSeconds(60);
                while (Send(eve, HttpMethod.Get, "chat/rooms/with-new-messages", null, HttpStatusCode.OK).Content.ReadAsStringAsync().Result.Contains(room))
                {
                    Assert.True(DateTime.UtcNow < deadline, "the earlier message stayed unread");
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        [Fact]
        public void RoomMessage_OfEvesFirstMembership_StaysVisibleToHer_AfterSheIsRemovedAndAddedAgain()
        {
            Assert.True(_service.Started);
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var room = (string)Json(Send(admin, HttpMethod.Post, "chat/rooms", new JObject { ["title"] = "Shifts", ["membersToAdd"] = new JArray(2) }, HttpStatusCode.Created))["id"];
                var early = (string)Json(Send(admin, HttpMethod.Post, $"chat/rooms/{room}/send-message", new JObject { ["content"] = "Rota is out" }, HttpStatusCode.Created))["id"];
                // Eve is removed and then added again with two separate PUTs, so she gets a second
                // membership in the room.
                Send(admin, HttpMethod.Put, $"chat/rooms/{room}", new JObject { ["membersToRemove"] = new JArray(2) }, HttpStatusCode.NoContent);
                Send(admin, HttpMethod.Put, $"chat/rooms/{room}", new JObject { ["membersToAdd"] = new JArray(2) }, HttpStatusCode.NoContent);

                // The message from her first membership is read through the room-events route and
                // must still come back with its content.
                Assert.Equal("Rota is out", (string)Json(Send(eve, HttpMethod.Get, $"chat/room-events/{early}", null, HttpStatusCode.OK))["content"]);
            }
        }

        [Fact]
        public void File_UploadedAsBase64_IsServedBack_AndDeleted()
        {
            Assert.True(_service.Started);
            using (var http = _service.Client(_service.SignIn()))
            {
                // The file content is sent as Base64 of its UTF-8 bytes. The content route then
                // answers with the plain text again.
                var body = new JObject { ["name"] = "notes.txt", ["data"] = Convert.ToBase64String(Encoding.UTF8.GetBytes("printer jam")) };
                var file = (string)Json(Send(http, HttpMethod.Post, "files/single", body, HttpStatusCode.Created))["id"];

                Assert.Equal("printer jam", Send(http, HttpMethod.Get, $"files/{file}/content", null, HttpStatusCode.OK).Content.ReadAsStringAsync().Result);
                Send(http, HttpMethod.Delete, $"files/{file}", null, HttpStatusCode.NoContent);
                // After the delete, the file's own route answers 404, not just its content route.
                Send(http, HttpMethod.Get, $"files/{file}", null, HttpStatusCode.NotFound);
            }
        }

        [Fact]
        public void DailyTicketStats_AnswerStaff_AndRefuseAnEndUser()
        {
            Assert.True(_service.Started);
            // A fixed three-day range. Admin gets a JSON array back, while eve, the end user, gets
            // 403.
            const string route = "tickets/stats/daily?from=2026-01-01&to=2026-01-03";
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                Assert.IsType<JArray>(JToken.Parse(Send(admin, HttpMethod.Get, route, null, HttpStatusCode.OK).Content.ReadAsStringAsync().Result));
                Send(eve, HttpMethod.Get, route, null, HttpStatusCode.Forbidden);
            }
        }

        /// <summary>
        /// With a null body the request has no content. The failure message includes the method,
        /// route, status and response text, so a wrong status shows the server's error.
        /// </summary>
        private static HttpResponseMessage Send(HttpClient http, HttpMethod method, string route, JObject body, HttpStatusCode expected)
        {
            var request = new HttpRequestMessage(method, route);
            if (body != null)
            {
                request.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            }

            var response = http.SendAsync(request).Result;
            Assert.True(expected == response.StatusCode, $"{method} {route}: {response.StatusCode} {response.Content.ReadAsStringAsync().Result}");
            return response;
        }

        /// <summary>
        /// The body must be a JSON object. An empty body or an array would make JObject.Parse
        /// throw.
        /// </summary>
        private static JObject Json(HttpResponseMessage response) => JObject.Parse(response.Content.ReadAsStringAsync().Result);
    }
}
