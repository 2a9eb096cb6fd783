/*
 * Starts the Courier host on loopback with four remote module proxies and launches the built stub
 * server as a separate dotnet process that connects back to it. NVisionPeer waits for the host's
 * NewClientConnected event before returning, so each test runs with the process already connected.
 * The first test calls the process's authentication, user, license and mail modules through
 * container proxies. The second drives the process's HTTP endpoint to call the host's
 * IServerSideModule and expects a remote failure as a 502 status. Dispose kills and awaits the
 * process, stops the host, disposes the container and removes the temporary mail folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Core.App;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.Domain.Interface.Courier;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Courier.Users;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.nVision.Web.CourierApiHost;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.DomainCore.Logging;
using Xunit;
using CourierApiHostInstaller = Tallarel.nVision.Web.CourierApiHost.Installer;

namespace Tallarel.nVision.Web.Tests.Courier
{
    /// <summary>
    /// The service's Courier host (Tallarel.nVision.Web.CourierApiHost) on loopback with the remote modules the service calls, and
    /// the nVision stand-in (stubs/nVisionServer, built with the solution) connected to it as the
    /// service's only Courier client, answering from its sample data file.
    /// </summary>
    public sealed class NVisionPeer : IDisposable
    {
        /// <summary>
        /// The stub server process, kept so Dispose can kill it and wait for its exit.
        /// </summary>
        private readonly Process _peer;

        public NVisionPeer()
        {
            // Five levels up from the test output folder is taken as the root that holds the stubs
            // folder; the stub must already be built at the Debug path below.
            var root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            var stub = Path.Combine(root, "stubs/nVisionServer/bin/Debug/net10.0/nVisionServer.dll");
            // A unique temp folder per fixture, passed to the process with --mail; the first test
            // expects exactly one file in it.
            MailFolder = Path.Combine(Path.GetTempPath(), "nvision-mail-" + Guid.NewGuid().ToString("N"));
            // Two separate free ports: one for the host's WebSocket endpoint and one for the
            // process's HTTP listener.
            var endpoint = $"ws://127.0.0.1:{FreePort()}/";
            PeerUrl = $"http://127.0.0.1:{FreePort()}";

            Container = new WindsorContainer();
            Container.Register(
                Component.For<IWindsorContainer>().Instance(Container),
                Component.For<ICourierApiHostConfig>().Instance(new Config { CourierApiEndpoint = endpoint }),
                Component.For<ICourierInterceptorLogger>().ImplementedBy<NullCourierInterceptorLogger>(),
                Component.For<ILoggerFactory>().ImplementedBy<NLogLoggerFactory>());
            Container.Install(new CourierApiHostInstaller());
            Container.RegisterCourierModule<ILicenseRemoteModule>();
            Container.RegisterCourierModule<IAuthenticationRemoteModule>();
            Container.RegisterCourierModule<IEmailSenderRemoteModule>();
            Container.RegisterCourierModule<IUserRemoteModule>();
            Host = Container.Resolve<ICourierApiInterceptor>();
            // The handler is attached before Host.Start, so a connection that arrives right after
            // start is not missed.
            var connected = new ManualResetEventSlim();
            ((CourierApiHost.CourierApiHost)Host).NewClientConnected += connected.Set;
            Host.Start();

            // The process gets the host endpoint to connect to, the sample data file, the mail
            // folder and the HTTP URL; the file paths are quoted so spaces in them survive.
            _peer = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{stub}\" --courier {endpoint} --data \"{Path.Combine(root, "stubs/nVisionServer/nvision-data.json")}\" --mail \"{MailFolder}\" --urls {PeerUrl}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Output is redirected and read asynchronously with an empty handler, so the child's
            // output is drained and a full pipe cannot stall it.
            _peer.OutputDataReceived += (_, __) => { };
            _peer.BeginOutputReadLine();
            // Waits up to 60 s for the connection; a failure here fails the fixture and with it
            // every test in the class.
            Assert.True(connected.Wait(TimeSpan.FromSeconds(60)), "the nVision stand-in did not connect");
        }

        public WindsorContainer Container { get; }

        public ICourierApiInterceptor Host { get; }

        public string MailFolder { get; }

        public string PeerUrl { get; }

        /// <summary>
        /// Binds port 0 so the OS picks a free loopback port, then releases it for the caller to
        /// bind.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The process is stopped before the host so it makes no further calls; the mail folder is
        /// removed only if it was created.
        /// </summary>
        public void Dispose()
        {
            _peer.Kill();
            _peer.WaitForExit();
            Host.Stop();
            Container.Dispose();
            if (Directory.Exists(MailFolder)) Directory.Delete(MailFolder, true);
        }

        /// <summary>
        /// Host-only config with a 10000 ms RPC timeout, longer than the 3000 ms used for the
        /// in-process loopback, since calls here go to a separate process.
        /// </summary>
        private class Config : ICourierApiHostConfig
        {
            public string CourierApiEndpoint { get; set; }

            public int CourierApiPingInterval => 1000;

            public int CourierApiPingTimeout => 5000;

            public int CourierApiRpcTimeout => 10000;
        }
    }

    /// <summary>
    /// All tests in the class share one NVisionPeer, so the process and its data stay the same
    /// between them; only the first test sends mail, which keeps the single-file check valid.
    /// </summary>
    public class NVisionPeerTests : IClassFixture<NVisionPeer>
    {
        private readonly NVisionPeer _peer;

        public NVisionPeerTests(NVisionPeer peer)
        {
            _peer = peer;
        }

        [Fact]
        public void ServiceCallsReachThePeer_SignInAgainstItsUserList_LicenceRefused_MailWrittenToItsFolder()
        {
            var authentication = _peer.Container.Resolve<IAuthenticationRemoteModule>();
            // Checked against the process's sample user list: the right password yields a
            // non-empty Result, and a wrong one yields IncorrectUserOrPassword.
            Assert.NotEmpty(authentication.LoginUser("admin", "secret", "local", false).Result);
            Assert.Equal(LoginUserError.IncorrectUserOrPassword, authentication.LoginUser("admin", "wrong", "local", false).Error);

            Assert.Equal("Anna Admin", _peer.Container.Resolve<IUserRemoteModule>().GetUserById(1).FullName);
            // The sample data grants no license modules, so the info reports NVisionModules.None.
            Assert.Equal(NVisionModules.None, _peer.Container.Resolve<ILicenseRemoteModule>().GetLicenseInfo().Modules);

            // The process writes the sent message as a file in MailFolder; Single requires exactly
            // one file there.
            var sent = _peer.Container.Resolve<IEmailSenderRemoteModule>().Send(new OutgoingEmailMessage { To = "agent@example.test", Subject = "Ticket #7" });
            Assert.Null(sent.Error);
            Assert.Contains("Ticket #7", File.ReadAllText(Directory.GetFiles(_peer.MailFolder).Single()));
        }

        [Fact]
        public void PeerCallsTheServicesCourierModule_AndGetsItsRemoteError()
        {
            using (var http = new HttpClient())
            {
                // URLs take the form PeerUrl/courier/<interface full name>.<method>, with the
                // arguments as a JSON array body, so "[2, 3]" becomes Add(2, 3).
                var method = _peer.PeerUrl + "/courier/" + typeof(IServerSideModule).FullName;
                var add = http.PostAsync(method + ".Add", new StringContent("[2, 3]", Encoding.UTF8)).Result;
                Assert.Equal("5", add.Content.ReadAsStringAsync().Result);

                var fail = http.PostAsync(method + ".Fail", new StringContent("[\"no such ticket\"]", Encoding.UTF8)).Result;
                // The exception Fail throws on the host comes back as 502 Bad Gateway with its
                // message in the body.
                Assert.Equal(HttpStatusCode.BadGateway, fail.StatusCode);
                Assert.Contains("no such ticket", fail.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
