using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Npgsql;
using Tallarel.Core.DataContext;
using Topshelf;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>
    /// The service's start (nVisionWebService, which Program.Main hands to Topshelf) in an AppDomain
    /// set up as the exe: its App.config with a Global.config of loopback addresses and a fresh
    /// database; the migrations run on start, the module hosts answer over HTTP, and the nVision
    /// stand-in is accepted as the Courier peer.
    /// </summary>
    public class ServiceStartTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nvision-service-" + Guid.NewGuid().ToString("N"));
        private readonly string _database = "nvision_test_svc_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly NpgsqlConnectionStringBuilder _server = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");
        private readonly string _root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        [Fact]
        public void Start_MigratesAndEveryActiveModuleAnswers_TheNVisionPeerIsAccepted_StopEndsIt()
        {
            var httpPort = FreePort();
            var courier = $"ws://localhost:{FreePort()}/";
            CreateDatabase();
            WriteExe(httpPort, courier);

            var domain = AppDomain.CreateDomain("service", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(_folder, "host.exe.config")
            });
            Process peer = null;
            try
            {
                domain.ExecuteAssembly(Path.Combine(_folder, "host.exe"));
                var service = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                Assert.True(service.Start());

                using (var http = new HttpClient())
                {
                    // Every module host sits behind its authentication: answering 401 without a
                    // session shows the module's Web API pipeline runs at its path.
                    Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync($"http://localhost:{httpPort}/api/st/settings").Result.StatusCode);
                    Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync($"http://localhost:{httpPort}/api/ac/dashboards").Result.StatusCode);
                }

                var connected = new ManualResetEventSlim();
                peer = Process.Start(new ProcessStartInfo("dotnet",
                    $"\"{Path.Combine(_root, "stubs/nVisionServer/bin/Debug/net10.0/nVisionServer.dll")}\" --courier {courier} " +
                    $"--data \"{Path.Combine(_root, "stubs/nVisionServer/nvision-data.json")}\" --mail \"{Path.Combine(_folder, "mail")}\" --urls http://127.0.0.1:{FreePort()}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                peer.OutputDataReceived += (_, e) => { if (e.Data?.StartsWith("courier: connected") == true) connected.Set(); };
                peer.BeginOutputReadLine();
                Assert.True(connected.Wait(TimeSpan.FromSeconds(60)), "the nVision stand-in was not accepted");

                Assert.True(service.Stop());
                Assert.ThrowsAny<Exception>(() => new HttpClient().GetAsync($"http://localhost:{httpPort}/api/st/settings").Result);
            }
            finally
            {
                if (peer != null && !peer.HasExited) peer.Kill();
                AppDomain.Unload(domain);
            }

            using (var connection = new NpgsqlConnection(ConnectionString(_database)))
            {
                connection.Open();
                var schemas = new NpgsqlCommand("select count(*) from information_schema.tables where table_name = '__MigrationHistory'", connection).ExecuteScalar();
                Assert.Equal(3L, schemas); // interoperability, businessview, securitydashboard
            }
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            using (var connection = new NpgsqlConnection(ConnectionString("postgres")))
            {
                connection.Open();
                new NpgsqlCommand($"drop database if exists {_database} with (force)", connection).ExecuteNonQuery();
            }
            Directory.Delete(_folder, true);
        }

        /// <summary>Runs in the service's AppDomain: the service as Topshelf starts and stops it.</summary>
        public class Runner : MarshalByRefObject, HostControl
        {
            private nVisionWebService _service;

            public bool Start()
            {
                _service = new nVisionWebService();
                return _service.Start(this);
            }

            public bool Stop() => _service.Stop(this);

            public void RequestAdditionalTime(TimeSpan timeRemaining)
            {
            }
        }

        private void CreateDatabase()
        {
            using (var connection = new NpgsqlConnection(ConnectionString("postgres")))
            {
                connection.Open();
                new NpgsqlCommand($"create database {_database}", connection).ExecuteNonQuery();
            }

            using (var connection = new NpgsqlConnection(ConnectionString(_database)))
            {
                connection.Open();
                foreach (var script in Directory.GetFiles(Path.Combine(_root, "stubs/nVisionServer/sql"), "*.sql").OrderBy(f => f))
                {
                    new NpgsqlCommand(File.ReadAllText(script), connection).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// An exe in its own folder whose config is the service's App.config, reading Global.config
        /// beside it: BusinessView and SecurityDashboard active, migrations on start, every address
        /// on this machine.
        /// </summary>
        private void WriteExe(int httpPort, string courier)
        {
            Directory.CreateDirectory(_folder);
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("host"), AssemblyBuilderAccess.Save, _folder);
            var type = assembly.DefineDynamicModule("host", "host.exe").DefineType("Host");
            type.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public).GetILGenerator().Emit(OpCodes.Ret);
            assembly.SetEntryPoint(type.CreateType().GetMethod("Main"));
            assembly.Save("host.exe");
            File.Copy(Path.Combine(_root, "build/Tallarel.nVision.Web/App.config"), Path.Combine(_folder, "host.exe.config"));

            var settings = File.ReadAllText(Path.Combine(_root, "build/Tallarel.nVision.Web/Global.config"))
                .Replace("key=\"Service_NVisionActiveModules\" value=\"22\"", "key=\"Service_NVisionActiveModules\" value=\"18\"")
                .Replace("value=\"3590\"", $"value=\"{httpPort}\"")
                .Replace("value=\"ws://localhost:3591\"", $"value=\"{courier}\"")
                .Replace("</appSettings>",
                    $"  <add key=\"DB_server\" value=\"{_server.Host.Encrypt()}\" />\n" +
                    $"  <add key=\"DB_port\" value=\"{_server.Port.ToString().Encrypt()}\" />\n" +
                    $"  <add key=\"DB_database\" value=\"{_database.Encrypt()}\" />\n" +
                    $"  <add key=\"DB_user_name\" value=\"{_server.Username.Encrypt()}\" />\n" +
                    $"  <add key=\"DB_password\" value=\"{_server.Password.Encrypt()}\" />\n</appSettings>");
            File.WriteAllText(Path.Combine(_folder, "Global.config"), settings);
        }

        private string ConnectionString(string database) =>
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
