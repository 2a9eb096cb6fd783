using System;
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
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.DomainModel.Users;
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
        private readonly WindsorContainer _container = new WindsorContainer();
        private readonly IDisposable _host;
        private readonly HttpClient _client = new HttpClient();
        private readonly NVisionSignIn _signIn = new NVisionSignIn();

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
                Component.For<IOriginContext>().ImplementedBy<OriginContext>().LifestyleScoped());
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

        private Task<HttpResponseMessage> Send(HttpMethod method, string uri)
        {
            var request = new HttpRequestMessage(method, uri);
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + Token);
            return _client.SendAsync(request);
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
