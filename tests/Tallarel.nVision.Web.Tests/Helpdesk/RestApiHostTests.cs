using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using Owin;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.Application.Priorities;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestApi;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.UserContext;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk REST API on an OWIN host, mapped at its path as 138's HttpHost maps each module:
    /// the module container's WindsorWebApiBootstrapper (045's, registered by its installer)
    /// configures the branch. nVision's sign-in and its session lookup are the two stand-ins.
    /// </summary>
    public sealed class RestApiHostTests : IDisposable
    {
        private const string Token = "session42";
        private const string AdminToken = "admin42";
        private readonly WindsorContainer _container = new WindsorContainer();
        private readonly IDisposable _host;
        private readonly HttpClient _client = new HttpClient();
        private readonly NVisionSignIn _signIn = new NVisionSignIn();
        private readonly Store _store = new Store();
        private readonly ServiceLevelAgreementTests.RecordingBus _bus = new ServiceLevelAgreementTests.RecordingBus();

        public RestApiHostTests()
        {
            _container.Register(
                Component.For<IWindsorContainer>().Instance(_container),
                Component.For<IUserIdentityResolver>().Instance(new SessionLookup()),
                Component.For<IAuthenticationService>().Instance(_signIn),
                Component.For<IRestLogger>().ImplementedBy<NullRestLogger>(),
                Component.For<IActiveModulesConfig>().Instance(new ModulesConfig()),
                Component.For<ICultureContext>().ImplementedBy<CultureContext>().LifestyleScoped(),
                Component.For<UserLanguageContextProvider>().LifestyleScoped(),
                Component.For<IOriginContext>().ImplementedBy<OriginContext>().LifestyleScoped(),
                Component.For<IPrioritiesContext, IUnitOfWork>().Instance(_store),
                Component.For<IEventBus>().Instance(_bus),
                Component.For<IPriorityRepository, IPriorityRepositoryWithDeleted>().ImplementedBy<PriorityRepository>().LifestyleScoped(),
                Component.For<IPriorityAddingService>().ImplementedBy<PriorityAddingService>().LifestyleScoped(),
                Component.For<IPriorityOrderingService>().ImplementedBy<PriorityOrderingService>().LifestyleScoped(),
                Component.For<IPriorityRemovalService>().ImplementedBy<PriorityRemovalService>().LifestyleScoped(),
                Component.For<IPriorityUsagesService>().Instance(new NoUsages()));
            _container.Install(new Tallarel.Helpdesk.RestApiHost.Installer(false));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _client.BaseAddress = new Uri($"http://localhost:{port}/helpdesk/api/");
            _host = WebApp.Start($"http://localhost:{port}/", app => app.Map("/helpdesk/api", builder =>
            {
                using (_container.BeginScope())
                {
                    _container.Resolve<WindsorWebApiBootstrapper>().Configure(builder, false);
                }
            }));
        }

        public void Dispose()
        {
            _client.Dispose();
            _host.Dispose();
            _container.Dispose();
        }

        [Fact]
        public async Task SignInAndSignOut_AnswerThroughTheHost()
        {
            var signIn = await _client.PostAsync("authentications",
                new StringContent("{\"login\":\"agent\",\"password\":\"secret\",\"domain\":\"local\"}", Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.Created, signIn.StatusCode);
            Assert.Equal(Token, (string)JObject.Parse(await signIn.Content.ReadAsStringAsync())["id"]);

            Assert.Equal(HttpStatusCode.Unauthorized, (await _client.DeleteAsync("authentications/" + Token)).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Delete, "authentications/other")).StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Delete, "authentications/" + Token)).StatusCode);
            Assert.Equal(Token, _signIn.LoggedOut);
        }

        [Fact]
        public async Task Domains_AreListedBeforeSignIn()
        {
            var domains = await _client.GetAsync("domains");
            Assert.Equal(HttpStatusCode.OK, domains.StatusCode);
            Assert.Equal(new[] { "local" }, JArray.Parse(await domains.Content.ReadAsStringAsync()).Values<string>());
        }

        [Fact]
        public async Task Priorities_AdminAddsOneAfterTheLast_AndReadsItBack()
        {
            _store.Priorities.Add(new Priority(name: "Normal") { Order = 3 });

            var added = await Send(HttpMethod.Post, "priorities", "{\"name\":\"Urgent\"}", AdminToken);
            Assert.Equal(HttpStatusCode.Created, added.StatusCode);
            var id = (string)JObject.Parse(await added.Content.ReadAsStringAsync())["id"];

            var read = JObject.Parse(await (await Send(HttpMethod.Get, "priorities/" + id)).Content.ReadAsStringAsync());
            Assert.Equal("Urgent", (string)read["name"]);
            Assert.Equal(4, (int)read["order"]);
            Assert.Equal(1, _store.Saves);
            Assert.Single(_bus.Events);
        }

        [Fact]
        public async Task Priorities_RefuseARepeatedName_AnUnknownId_AndCallersWithoutTheRole()
        {
            _store.Priorities.Add(new Priority(name: "Normal"));

            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "priorities", "{\"name\":\"Normal\"}", AdminToken)).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Send(HttpMethod.Get, "priorities/" + Guid.NewGuid())).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await Send(HttpMethod.Post, "priorities", "{\"name\":\"Low\"}")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await _client.GetAsync("priorities/" + _store.Priorities.Single().Id)).StatusCode);
            Assert.Equal(0, _store.Saves);
        }

        private Task<HttpResponseMessage> Send(HttpMethod method, string uri, string json = null, string token = Token)
        {
            var request = new HttpRequestMessage(method, uri);
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return _client.SendAsync(request);
        }

        /// <summary>The Helpdesk data context's priorities and its unit of work.</summary>
        private class Store : IPrioritiesContext, IUnitOfWork
        {
            public IDbSet<Priority> Priorities { get; } = new InMemoryDbSet<Priority>();
            public int Saves { get; private set; }
            public ICoreEventBus EventBus => null;
            public void SaveChanges() => Saves++;
            public Task SaveChangesAsync() { Saves++; return Task.CompletedTask; }
            public Task<bool> ExecuteCommand<TCommand>(TCommand cmd) where TCommand : ICommand => throw new System.NotSupportedException();
            public Task<TResult> GetQueryResult<TQuery, TResult>(TQuery cmd) where TQuery : IQuery<TResult> => throw new System.NotSupportedException();
        }

        /// <summary>Usages are read from tickets and automations, which these tests do not hold.</summary>
        private class NoUsages : IPriorityUsagesService
        {
            public PriorityUsage CheckUsage(Guid priorityId) => throw new System.NotSupportedException();
            public System.Collections.Generic.IEnumerable<Ticket> GetUnclosedTicketsWithPriorityUsage(Guid priorityId) => throw new System.NotSupportedException();
        }

        /// <summary>nVision's sign-in, which the service reaches over Courier.</summary>
        private class NVisionSignIn : IAuthenticationService
        {
            public string LoggedOut { get; private set; }

            public string[] GetDomains() => new[] { "local" };

            public Task<int?> GetSessionUserId(string sessionId) => Task.FromResult(sessionId == Token ? 7 : (int?)null);

            public string LoginUser(string emailOrUsername, string password, string domain, bool rememberMe) =>
                password == "secret" ? Token : throw new UnauthorizedException("IncorrectUserOrPassword");

            public void Logout(string sessionId) => LoggedOut = sessionId;
        }

        /// <summary>nVision's session table, read for the bearer token of each request.</summary>
        private class SessionLookup : IUserIdentityResolver
        {
            public Task<IUserIdentity> Resolve(string authenticationToken) => Task.FromResult<IUserIdentity>(
                authenticationToken == Token
                    ? new UserIdentity(new User { Id = 7, UserName = "agent", UserRoleHd = UserRoleHd.Agent }, authenticationToken)
                    : authenticationToken == AdminToken
                        ? new UserIdentity(new User { Id = 1, UserName = "admin", UserRoleHd = UserRoleHd.Admin }, authenticationToken)
                        : null);
        }

        private class ModulesConfig : IActiveModulesConfig
        {
            public NVisionActiveModules? NVisionActiveModules => null;
            public bool ChatIsEnabled => false;
            public bool ConnectProMode => false;
        }
    }
}
