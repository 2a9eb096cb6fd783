using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Npgsql;
using Tallarel.Core.DataContext;
using Topshelf;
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
    /// (nVisionWebService.Start in an AppDomain set up as the exe: its App.config, a Global.config of
    /// loopback addresses with every module of the shipped Global.config active and migrations on
    /// start, a fresh database). nVision's own public objects come from the stand-in's SQL, and the
    /// nVision stand-in (stubs/nVisionServer, built) runs as the Courier peer and sign-in source.
    /// What a test uses:
    /// <list type="bullet">
    /// <item><see cref="ApiAddress"/>: "http://localhost:PORT/api/" (RestApiPath): Helpdesk routes at it,
    /// BusinessView under "st/", SecurityDashboard under "ac/", the service API under "service/".</item>
    /// <item><see cref="ConnectionString"/>: the service's database (schemas interoperability, helpdesk,
    /// businessview, securitydashboard, and nVision's public).</item>
    /// <item><see cref="MailFolder"/>: where the stand-in writes each mail the service sends (one JSON file each).</item>
    /// <item><see cref="NVisionAddress"/>: the stand-in's HTTP address; POST "courier/&lt;full module
    /// method name&gt;" with the parameters as a JSON array calls the service's Courier module as nVision does.</item>
    /// <item><see cref="DataFile"/>: the stand-in's data file (users, logins, answers), read again on each call.</item>
    /// <item><see cref="SignIn"/>: the session token of "admin"/"secret" (or the login given) from the Helpdesk
    /// "authentications" route; <see cref="Client"/>: an HttpClient at <see cref="ApiAddress"/> sending
    /// it as "Authorization: Bearer &lt;token&gt;", as every module's host reads it.</item>
    /// </list>
    /// Stop (Dispose) stops the service as Topshelf does, ends the stand-in and drops the database.
    /// </summary>
    public class StartedService : IDisposable
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nvision-service-" + Guid.NewGuid().ToString("N"));
        private readonly string _database = "nvision_test_svc_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly NpgsqlConnectionStringBuilder _server = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");
        private readonly AppDomain _domain;
        private readonly Runner _service;
        private readonly Process _peer;
        private readonly ManualResetEventSlim _connected = new ManualResetEventSlim();

        public StartedService()
        {
            var httpPort = FreePort();
            var courier = $"ws://localhost:{FreePort()}/";
            ApiAddress = $"http://localhost:{httpPort}/api/";
            NVisionAddress = $"http://127.0.0.1:{FreePort()}/";
            MailFolder = Path.Combine(_folder, "mail");
            DataFile = Path.Combine(_folder, "nvision-data.json");
            ConnectionString = DatabaseConnection(_database);
            CreateDatabase();
            WriteExe(httpPort, courier);

            _peer = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{Path.Combine(Root, "stubs/nVisionServer/bin/Debug/net10.0/nVisionServer.dll")}\" --courier {courier} " +
                $"--data \"{DataFile}\" --mail \"{MailFolder}\" --urls {NVisionAddress.TrimEnd('/')}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            _peer.OutputDataReceived += (_, e) => { if (e.Data?.StartsWith("courier: connected") == true) _connected.Set(); };
            _peer.BeginOutputReadLine();

            _domain = AppDomain.CreateDomain("service", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(_folder, "host.exe.config")
            });
            _domain.ExecuteAssembly(Path.Combine(_folder, "host.exe"));
            _service = (Runner)_domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Started = _service.Start();
            PeerConnected = _connected.Wait(TimeSpan.FromSeconds(60));
        }

        public string ApiAddress { get; }

        public string ConnectionString { get; }

        public string MailFolder { get; }

        public string NVisionAddress { get; }

        public string DataFile { get; }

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

        /// <summary>Stops the service as Topshelf does; what nVisionWebService.Stop returned.</summary>
        public bool Stop() => _service.Stop();

        public void Dispose()
        {
            try
            {
                _service.Stop();
            }
            finally
            {
                if (!_peer.HasExited) _peer.Kill();
                AppDomain.Unload(_domain);
                NpgsqlConnection.ClearAllPools();
                using (var connection = new NpgsqlConnection(DatabaseConnection("postgres")))
                {
                    connection.Open();
                    new NpgsqlCommand($"drop database if exists {_database} with (force)", connection).ExecuteNonQuery();
                }

                Directory.Delete(_folder, true);
            }
        }

        /// <summary>Runs in the service's AppDomain: the service as Topshelf starts and stops it.</summary>
        public class Runner : MarshalByRefObject, HostControl
        {
            private nVisionWebService _service;
            private bool _stopped;

            public bool Start()
            {
                _service = new nVisionWebService();
                return _service.Start(this);
            }

            public bool Stop()
            {
                if (_stopped) return true;
                _stopped = true;
                return _service.Stop(this);
            }

            public void RequestAdditionalTime(TimeSpan timeRemaining)
            {
            }

            public override object InitializeLifetimeService() => null;
        }

        /// <summary>A fresh database with nVision's public objects (the stand-in's SQL).</summary>
        private void CreateDatabase()
        {
            using (var connection = new NpgsqlConnection(DatabaseConnection("postgres")))
            {
                connection.Open();
                new NpgsqlCommand($"create database {_database}", connection).ExecuteNonQuery();
            }

            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                foreach (var script in Directory.GetFiles(Path.Combine(Root, "stubs/nVisionServer/sql"), "*.sql").OrderBy(f => f))
                {
                    new NpgsqlCommand(File.ReadAllText(script), connection).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// An exe in its own folder whose config is the service's App.config, reading Global.config
        /// beside it with every address on this machine and the fresh database; and the stand-in's
        /// data file, naming that database as nVision's own.
        /// </summary>
        private void WriteExe(int httpPort, string courier)
        {
            Directory.CreateDirectory(_folder);
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("host"), AssemblyBuilderAccess.Save, _folder);
            var type = assembly.DefineDynamicModule("host", "host.exe").DefineType("Host");
            type.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public).GetILGenerator().Emit(OpCodes.Ret);
            assembly.SetEntryPoint(type.CreateType().GetMethod("Main"));
            assembly.Save("host.exe");
            File.Copy(Path.Combine(Root, "build/Tallarel.nVision.Web/App.config"), Path.Combine(_folder, "host.exe.config"));

            var settings = File.ReadAllText(Path.Combine(Root, "build/Tallarel.nVision.Web/Global.config"))
                .Replace("key=\"Service_NVisionActiveModules\" value=\"22\"", "key=\"Service_NVisionActiveModules\" value=\"18\"")
                .Replace("value=\"3590\"", $"value=\"{httpPort}\"")
                .Replace("value=\"ws://localhost:3591\"", $"value=\"{courier}\"")
                .Replace("value=\"www\"", $"value=\"{Path.Combine(_folder, "www")}\"")
                .Replace("</appSettings>",
                    $"  <add key=\"DB_server\" value=\"{_server.Host.Encrypt()}\" />\n" +
                    $"  <add key=\"DB_port\" value=\"{_server.Port.ToString().Encrypt()}\" />\n" +
                    $"  <add key=\"DB_database\" value=\"{_database.Encrypt()}\" />\n" +
                    $"  <add key=\"DB_user_name\" value=\"{_server.Username.Encrypt()}\" />\n" +
                    $"  <add key=\"DB_password\" value=\"{_server.Password.Encrypt()}\" />\n</appSettings>");
            File.WriteAllText(Path.Combine(_folder, "Global.config"), settings);

            var data = JObject.Parse(File.ReadAllText(Path.Combine(Root, "stubs/nVisionServer/nvision-data.json")));
            var appSettings = (JObject)data["configuration"]["GetAppConfiguration"]["AppSettings"];
            foreach (var setting in appSettings.Properties().Where(p => p.Name.EndsWith(":Database")).ToList())
            {
                setting.Value = _database;
            }

            File.WriteAllText(DataFile, data.ToString());
        }

        private string DatabaseConnection(string database) =>
            new NpgsqlConnectionStringBuilder(_server.ConnectionString) { Database = database }.ConnectionString;

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
