using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>
    /// The tests that need the running service: <c>[Collection("service")]</c> on the test class and a
    /// <see cref="StartedService"/> taken in its constructor. The service starts once for them all.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<StartedService>
    {
    }

    /// <summary>
    /// The nVision Web service started once, in-process, as Program.Main hands it to Topshelf
    /// (nVisionWebService.Start in an AppDomain set up as the exe, see <see cref="ServiceFolder"/>):
    /// every module of the shipped Global.config active, migrations on start, loopback addresses,
    /// a fresh database. Beside it, as in an installation with nVision and the nVisionDotNet
    /// modules: the nVision stand-in (stubs/nVisionServer, built) as Courier peer, sign-in source
    /// and mail sender, and the nVisionDotNet Web API (built), which owns the Interoperability
    /// schema past the service's own migrations and fills its users from the stand-in.
    /// What a test uses:
    /// <list type="bullet">
    /// <item><see cref="ApiAddress"/>: "http://localhost:PORT/api/" (RestApiPath): Helpdesk routes at it,
    /// BusinessView under "st/", SecurityDashboard under "ac/", the service API under "service/".</item>
    /// <item><see cref="ConnectionString"/>: the service's database (schemas interoperability, helpdesk,
    /// businessview, securitydashboard, nVision's public, and the Web API's).</item>
    /// <item><see cref="MailFolder"/>: where the stand-in writes each mail the service sends (one JSON file each).</item>
    /// <item><see cref="NVisionAddress"/>: the stand-in's HTTP address; POST "courier/&lt;full module
    /// method name&gt;" with the parameters as a JSON array calls the service's Courier module as nVision does.</item>
    /// <item><see cref="Scalar"/>: one value read from that database; <see cref="DefaultCategory"/> and
    /// <see cref="UserId"/> two that tests often need.</item>
    /// <item><see cref="DataFile"/>: the stand-in's data file (users, logins, answers), read again on each call.</item>
    /// <item><see cref="CourierCall"/>: a call of nVision's remote modules that the stand-in received, with its arguments.</item>
    /// <item><see cref="SignIn"/>: the session token of "admin"/"secret" (or the login given) from the Helpdesk
    /// "authentications" route; <see cref="Client"/>: an HttpClient at <see cref="ApiAddress"/> sending
    /// it as "Authorization: Bearer &lt;token&gt;", as every module's host reads it. "admin" may use the
    /// Helpdesk, BusinessView and SecurityDashboard; "eve" is a Helpdesk end user.</item>
    /// </list>
    /// Chat is switched on (Chat_IsEnabled), as config:set does; <see cref="InConnectProMode"/> starts
    /// it with Service_ConnectProMode too.
    /// Dispose stops the service as Topshelf does, ends the two processes and drops the database.
    /// </summary>
    public class StartedService : IDisposable
    {
        private readonly ServiceFolder _folder;
        private readonly Process _peer;
        private readonly Process _webApi;
        private readonly ManualResetEventSlim _connected = new ManualResetEventSlim();
        private readonly ConcurrentQueue<(string Method, string Arguments)> _courierCalls = new ConcurrentQueue<(string, string)>();

        public StartedService() : this(false, null)
        {
        }

        /// <param name="beforeStart">Run on the folder after the Web API has filled the users, before the service starts.</param>
        protected StartedService(bool connectProMode, Action<ServiceFolder> beforeStart)
        {
            // The tests, the started service and its hosts share this process's thread pool; on a
            // two-core machine its minimum leaves Courier calls queued behind blocked threads.
            ThreadPool.SetMinThreads(Math.Max(32, Environment.ProcessorCount), 32);
            var httpPort = ServiceFolder.FreePort();
            var courier = $"ws://localhost:{ServiceFolder.FreePort()}/";
            var webApi = $"127.0.0.1:{ServiceFolder.FreePort()}";
            Directory.CreateDirectory(Path.Combine(StaticContent, "hd"));
            _folder = new ServiceFolder(
                "value=\"www\"", $"value=\"{StaticContent}\"",
                "value=\"3590\"", $"value=\"{httpPort}\"",
                "value=\"ws://localhost:3591\"", $"value=\"{courier}\"",
                "value=\"localhost:5080\"", $"value=\"{webApi}\"",
                "<add key=\"Service_ConnectProMode\" value=\"false\" />", $"<add key=\"Service_ConnectProMode\" value=\"{connectProMode.ToString().ToLowerInvariant()}\" /><add key=\"Chat_IsEnabled\" value=\"true\" />");
            ApiAddress = $"http://localhost:{httpPort}/api/";
            NVisionAddress = $"http://127.0.0.1:{ServiceFolder.FreePort()}/";
            MailFolder = Path.Combine(_folder.Folder, "mail");
            DataFile = Path.Combine(_folder.Folder, "nvision-data.json");

            _peer = _folder.StartNVision(NVisionAddress, $"--courier {courier} --mail \"{MailFolder}\"");
            _peer.OutputDataReceived += (_, e) =>
            {
                if (e.Data?.StartsWith("courier: connected") == true) _connected.Set();
                else if (e.Data?.StartsWith("courier: ") == true && e.Data.IndexOf(" [") > 0)
                    _courierCalls.Enqueue(("." + e.Data.Substring(9, e.Data.IndexOf(" [") - 9), e.Data.Substring(e.Data.IndexOf(" [") + 1)));
            };
            _peer.BeginOutputReadLine();

            try
            {
                _webApi = _folder.InstallNVisionDotNet(NVisionAddress, webApi, "--ReverseProxy:Routes:vnc:ClusterId=vnc --ReverseProxy:Routes:vnc:Match:Path=/ws/{**rest} " +
                    $"--ReverseProxy:Clusters:vnc:Destinations:vnc:Address=http://127.0.0.1:{VncPort}/");
                beforeStart?.Invoke(_folder);
                Started = _folder.Runner.Start();
                PeerConnected = _connected.Wait(TimeSpan.FromSeconds(60));
            }
            catch
            {
                Dispose();
                throw;
            }
        }
        public string ApiAddress { get; }

        public string ConnectionString => _folder.ConnectionString;

        public string MailFolder { get; }

        public string NVisionAddress { get; }

        public string DataFile { get; }

        /// <summary>The service in ConnectPro mode, with chat on.</summary>
        public static StartedService InConnectProMode() => new StartedService(true, null);

        /// <summary>
        /// The arguments of a call of that remote module method ("IInterface.Method") that the
        /// stand-in received and the condition accepts, waiting up to 30 s for it; null if none came.
        /// </summary>
        public JArray CourierCall(string method, Func<JArray, bool> accept)
        {
            for (var deadline = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < deadline; Thread.Sleep(200))
            {
                var call = _courierCalls.Where(c => c.Method.EndsWith("." + method)).Select(c => JArray.Parse(c.Arguments)).FirstOrDefault(accept);
                if (call != null) return call;
            }

            return null;
        }

        /// <summary>What nVisionWebService.Start returned.</summary>
        public bool Started { get; }

        /// <summary>Whether the service accepted the stand-in as its Courier peer after the start.</summary>
        public bool PeerConnected { get; }

        /// <summary>Signs in through the Helpdesk "authentications" route; null when refused.</summary>
        public string SignIn(string login = "admin", string password = "secret", string domain = "local")
        {
            using (var http = new HttpClient())
            {
                var body = new JObject { ["login"] = login, ["password"] = password, ["domain"] = domain }.ToString();
                var response = http.PostAsync(ApiAddress + "authentications", new StringContent(body, Encoding.UTF8, "application/json")).Result;
                return response.StatusCode == HttpStatusCode.Created
                    ? (string)JObject.Parse(response.Content.ReadAsStringAsync().Result)["id"]
                    : null;
            }
        }

        /// <summary>An HttpClient at <see cref="ApiAddress"/>, sending the token when one is given.</summary>
        public HttpClient Client(string token = null)
        {
            var http = new HttpClient { BaseAddress = new Uri(ApiAddress) };
            if (token != null)
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }

            return http;
        }

        /// <summary>The first column of the first row the query gives on the service's database.</summary>
        public object Scalar(string sql) => _folder.Scalar(sql);

        /// <summary>The id of the Helpdesk's default category.</summary>
        public string DefaultCategory => Scalar("select \"Id\"::text from helpdesk.\"Categories\" where \"Default\"").ToString();

        /// <summary>The id of the user of that name in interoperability.Users.</summary>
        public int UserId(string userName)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                var command = new NpgsqlCommand("select \"Id\" from interoperability.\"Users\" where \"UserName\" = @name", connection);
                command.Parameters.AddWithValue("name", userName);
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>Fires the Helpdesk scheduler's job of the named executable now, as its cron trigger does.</summary>
        public void FireHelpdeskJob(string executable) => _folder.Runner.FireHelpdeskJob(executable);

        /// <summary>
        /// Where the nVisionDotNet Web API hands on the WebSockets it gets at /nVision/ws/... (a route
        /// of its reverse proxy): a free port at the start, for a test's listener.
        /// </summary>
        public int VncPort { get; } = ServiceFolder.FreePort();

        /// <summary>
        /// FrontEnd_StaticContentPath_Web, made before the start: its "hd" folder is served at the
        /// root, "st" at /st, "ac" at /ac.
        /// </summary>
        public string StaticContent { get; } = Path.Combine(Path.GetTempPath(), "nvision-www-" + Guid.NewGuid().ToString("N"));

        /// <summary>Fires every job of the service's Quartz scheduler of that name; see <see cref="Runner.FireJobs"/>.</summary>
        public string[] FireJobs(string schedulerName) => _folder.Runner.FireJobs(schedulerName);

        /// <summary>Stops the service as Topshelf does; what nVisionWebService.Stop returned.</summary>
        public bool Stop() => _folder.Runner.Stop();

        public void Dispose()
        {
            try
            {
                _folder.Runner.Stop();
            }
            finally
            {
                foreach (var process in new[] { _webApi, _peer })
                {
                    if (process != null && !process.HasExited)
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                }

                _folder.Dispose();
                Directory.Delete(StaticContent, true);
            }
        }
    }
}
