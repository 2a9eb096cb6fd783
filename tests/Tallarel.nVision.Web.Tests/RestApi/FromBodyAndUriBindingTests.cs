/*
 * Hosts one probe controller in an in-memory Web API server and sends it JSON requests through an
 * HttpClient bound to that server. The server gets the host's controller type resolver, exception
 * handler, model-state filter and PropertyUpdaterJsonConverter. Each action echoes what binding
 * produced. The tests check that route values and body fields merge into one model, and that a
 * route value of the wrong type or a missing body becomes 400. They also check that only updaters
 * named in the body report NeedsUpdate, and that DeferredBinding reads the type its attribute
 * names.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Newtonsoft.Json.Linq;
using Tallarel.Helpdesk.RestModels.New.Chat;
using Tallarel.Helpdesk.RestModels.TicketVisibility;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Serialization;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.RestApiHost.Exceptions;
using Tallarel.nVision.Web.RestApiHost.Filter;
using Xunit;

namespace Tallarel.nVision.Web.Tests.RestApi
{
    /// <summary>
    /// The actions return anonymous objects built from the bound model, so the response body shows
    /// exactly what the binders filled in.
    /// </summary>
    [RoutePrefix("ticket-visibility-settings")]
    public class BindingProbeController : ApiController
    {
        [HttpPut]
        [Route("{sourceId}/duplicate")]
        public IHttpActionResult Duplicate([FromBodyAndUri] TicketVisibilitySettingsDuplicateModel model) =>
            Ok(new { sourceId = model.SourceId, userIds = model.UserIds });

        [HttpPost]
        [Route("compare-user")]
        public IHttpActionResult Compare([FromBodyAndUri] TicketVisibilitySettingsComparisionModel model) =>
            Ok(new { userOrigin = model.UserOriginId.NeedsUpdate, userToCompare = model.UserIdToCompare.NeedsUpdate });

        [HttpPost]
        [Route("users/{id}/send-message")]
        public IHttpActionResult Send([DeferredFromBodyAndUri(typeof(NewPrivateMessage))] DeferredBinding model)
        {
            var message = model.Bind<NewPrivateMessage>();
            return Ok(new { id = message.Id, content = message.Content });
        }
    }

    /// <summary>
    /// Web API in memory, configured as the module bootstrappers configure it.
    /// </summary>
    public class FromBodyAndUriBindingTests : IDisposable
    {
        private readonly HttpServer _server;
        private readonly HttpClient _client;

        public FromBodyAndUriBindingTests()
        {
            var config = new HttpConfiguration();
            // The resolver is given the probe controller's namespace.
            config.Services.Replace(typeof(IHttpControllerTypeResolver), new ControllerTypeResolver(typeof(BindingProbeController).Namespace));
            config.Services.Replace(typeof(System.Web.Http.ExceptionHandling.IExceptionHandler), new ExceptionHandler(false));
            // Maps the RoutePrefix and Route attributes of the probe controller. Without this
            // call, none of the test URIs match a route.
            config.MapHttpAttributeRoutes();
            // Added as a global filter, so it runs for every action of the probe.
            config.Filters.Add(new ModelBindingStateFilterAttribute());
            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new PropertyUpdaterJsonConverter());
            _server = new HttpServer(config);
            _client = new HttpClient(_server) { BaseAddress = new Uri("http://localhost/") };
        }

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// A null json sends a request with no content at all, and the no-body test depends on
        /// that. The result is awaited synchronously with .Result.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string uri, string json) =>
            _client.SendAsync(new HttpRequestMessage(method, uri)
            {
                Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json")
            }).Result;

        private static JObject Body(HttpResponseMessage response) => JObject.Parse(response.Content.ReadAsStringAsync().Result);

        [Fact]
        public void ModelTakesItsFieldsFromTheBodyAndTheIdFromTheRoute()
        {
            var sourceId = Guid.NewGuid();

            // Trace: sourceId comes only from the route and userIds [3,4] comes only from the
            // body. Both must appear in the echoed model.
            var response = Send(HttpMethod.Put, $"ticket-visibility-settings/{sourceId}/duplicate", "{\"userIds\":[3,4]}");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var model = Body(response);
            Assert.Equal(sourceId, model["sourceId"].ToObject<Guid>());
            Assert.Equal(new[] { 3, 4 }, model["userIds"].ToObject<int[]>());
        }

        [Fact]
        public void RouteValueOfTheWrongTypeIsABadRequest()
        {
            // "not-a-guid" cannot convert to the Guid route value.
            var response = Send(HttpMethod.Put, "ticket-visibility-settings/not-a-guid/duplicate", "{\"userIds\":[3]}");

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }

        [Fact]
        public void OnlyTheUpdatersPresentInTheBodyNeedAnUpdate()
        {
            // Only userOriginId is in the body, so its updater reports NeedsUpdate true and
            // userIdToCompare's reports false.
            var response = Send(HttpMethod.Post, "ticket-visibility-settings/compare-user", "{\"userOriginId\":5}");

            var result = Body(response);
            Assert.True(result["userOrigin"].Value<bool>());
            Assert.False(result["userToCompare"].Value<bool>());
        }

        [Fact]
        public void DeferredBindingReadsTheTypeTheActionAsksFor()
        {
            var response = Send(HttpMethod.Post, "ticket-visibility-settings/users/12/send-message", "{\"content\":\"hi\"}");

            var message = Body(response);
            Assert.Equal(12, message["id"].Value<int>());
            Assert.Equal("hi", message["content"].Value<string>());
        }

        [Fact]
        public void DeferredBindingWithoutABodyIsABadRequest()
        {
            // Passing null means no body is sent.
            var response = Send(HttpMethod.Post, "ticket-visibility-settings/users/12/send-message", null);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }
    }
}
