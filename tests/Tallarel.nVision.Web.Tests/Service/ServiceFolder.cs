using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using Tallarel.Core.DataContext;
using Topshelf;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>
    /// The service's output folder as a run sees it, in an AppDomain set up as the exe: its
    /// App.config reading a Global.config (the shipped one, with the given settings changed and
    /// the DB_ settings of a fresh database that holds nVision's public objects from the
    /// stand-in's SQL). <see cref="Runner"/> runs Program's own sub-programs and the service there.
    /// </summary>
    public class ServiceFolder : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        private readonly NpgsqlConnectionStringBuilder _server = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

        /// <param name="settings">Replacements in the shipped Global.config, pairs of old and new text.</param>
        public ServiceFolder(params string[] settings)
        {
            Database = "nvision_test_svc_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ConnectionString = DatabaseConnection(Database);
            CreateDatabase();
            WriteExe(settings);
            var domain = AppDomain.CreateDomain("service", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(Folder, "host.exe.config")
            });
            domain.ExecuteAssembly(Path.Combine(Folder, "host.exe"));
            Runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
        }

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "nvision-service-" + Guid.NewGuid().ToString("N"));

        public string Database { get; }

        public string ConnectionString { get; }

        public Runner Runner { get; }

        public string GlobalConfig => File.ReadAllText(Path.Combine(Folder, "Global.config"));

        /// <summary>
        /// Drops the database and the folder. The AppDomain stays loaded: under Mono a domain made
        /// after one that ran the service was unloaded can abort the runtime.
        /// </summary>
        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            using (var connection = new NpgsqlConnection(DatabaseConnection("postgres")))
            {
                connection.Open();
                new NpgsqlCommand($"drop database if exists {Database} with (force)", connection).ExecuteNonQuery();
            }

            Directory.Delete(Folder, true);
        }

        public object Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                return new NpgsqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// The stand-in's sample data file (stubs/nVisionServer) in the folder, naming this
        /// database as nVision's own; its path.
        /// </summary>
        public string WriteDataFile()
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(Root, "stubs/nVisionServer/nvision-data.json")));
            var appSettings = (JObject)data["configuration"]["GetAppConfiguration"]["AppSettings"];
            foreach (var setting in appSettings.Properties().Where(p => p.Name.EndsWith(":Database")).ToList())
            {
                setting.Value = Database;
            }

            var file = Path.Combine(Folder, "nvision-data.json");
            File.WriteAllText(file, data.ToString());
            return file;
        }

        /// <summary>The nVision stand-in (built), answering from that data file at the address given.</summary>
        public Process StartNVision(string address, string arguments = "") =>
            Dotnet(Path.Combine(Root, "stubs/nVisionServer/bin/Debug/net10.0/nVisionServer.dll"),
                $"--data \"{WriteDataFile()}\" --urls {address.TrimEnd('/')} {arguments}");

        /// <summary>
        /// As an installation with the nVisionDotNet modules does it: the service's Interoperability
        /// schema (migration:interoperability), then the nVisionDotNet Web API (started at the
        /// given address against the stand-in) takes it over and fills its users from the stand-in.
        /// The Web API keeps running; its process.
        /// </summary>
        public Process InstallNVisionDotNet(string nVisionAddress, string webApiAddress, string arguments = "")
        {
            if (Runner.Run("PerformInteroperabilityMigration") != 0)
            {
                throw new InvalidOperationException("migration:interoperability failed");
            }

            var webApi = StartWebApi(nVisionAddress, $"--urls http://{webApiAddress} {arguments}");
            webApi.BeginOutputReadLine();
            var deadline = DateTime.UtcNow.AddMinutes(3);
            while (!((long)Scalar("select count(*) from information_schema.columns where table_schema = 'interoperability' and column_name = 'UserRoleNv'") > 0
                     && (long)Scalar("select count(*) from interoperability.\"Users\" where \"Id\" = 1") > 0))
            {
                if (DateTime.UtcNow > deadline || webApi.HasExited)
                {
                    if (!webApi.HasExited) webApi.Kill();
                    throw new InvalidOperationException("the nVisionDotNet Web API filled no users");
                }

                Thread.Sleep(1000);
            }

            return webApi;
        }

        /// <summary>The nVisionDotNet Web API (built) against the stand-in at that address.</summary>
        public static Process StartWebApi(string nVisionAddress, string arguments) =>
            Dotnet(Path.Combine(Root, "build/Tallarel.nVisionDotNet.WebApi/bin/Debug/net10.0/Tallarel.nVisionDotNet.WebApi.dll"),
                $"--environment Development --JsonRpcSettings:BaseServerUri=ws{nVisionAddress.Substring(4)} " +
                $"--JsonRpcSettings:ConfigurationEndpoint:Token=start {arguments}");

        private static Process Dotnet(string dll, string arguments) => Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments}")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            WorkingDirectory = Path.GetDirectoryName(dll),
        });

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void CreateDatabase()
        {
            using (var connection = new NpgsqlConnection(DatabaseConnection("postgres")))
            {
                connection.Open();
                new NpgsqlCommand($"create database {Database}", connection).ExecuteNonQuery();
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

        private void WriteExe(string[] replacements)
        {
            Directory.CreateDirectory(Folder);
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("host"), AssemblyBuilderAccess.Save, Folder);
            var type = assembly.DefineDynamicModule("host", "host.exe").DefineType("Host");
            type.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public).GetILGenerator().Emit(OpCodes.Ret);
            assembly.SetEntryPoint(type.CreateType().GetMethod("Main"));
            assembly.Save("host.exe");
            File.Copy(Path.Combine(Root, "build/Tallarel.nVision.Web/App.config"), Path.Combine(Folder, "host.exe.config"));
            var settings = File.ReadAllText(Path.Combine(Root, "build/Tallarel.nVision.Web/Global.config"));
            for (var i = 0; i < replacements.Length; i += 2)
            {
                settings = settings.Replace(replacements[i], replacements[i + 1]);
            }

            settings = settings.Replace("</appSettings>",
                $"  <add key=\"DB_server\" value=\"{_server.Host.Encrypt()}\" />\n" +
                $"  <add key=\"DB_port\" value=\"{_server.Port.ToString().Encrypt()}\" />\n" +
                $"  <add key=\"DB_database\" value=\"{Database.Encrypt()}\" />\n" +
                $"  <add key=\"DB_user_name\" value=\"{_server.Username.Encrypt()}\" />\n" +
                $"  <add key=\"DB_password\" value=\"{_server.Password.Encrypt()}\" />\n</appSettings>");
            File.WriteAllText(Path.Combine(Folder, "Global.config"), settings);
        }

        private string DatabaseConnection(string database) =>
            new NpgsqlConnectionStringBuilder(_server.ConnectionString) { Database = database }.ConnectionString;
    }

    /// <summary>Runs in the service's AppDomain: Program's sub-programs, and the service as Topshelf starts and stops it.</summary>
    public class Runner : MarshalByRefObject, HostControl
    {
        private static readonly Type Program = typeof(nVisionWebService).Assembly.GetType("Tallarel.nVision.Web.Program");
        private nVisionWebService _service;
        private bool _stopped;

        /// <summary>
        /// Program's sub-program of that name run as Main runs it (RunSubProgram: 0, or -1 on
        /// failure); one that returns its own code (the pending count) is returned as is.
        /// </summary>
        public int Run(string subProgram, params string[] args)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                return Run(Program.GetMethod(subProgram, BindingFlags.NonPublic | BindingFlags.Static), args);
            }
            finally
            {
                Output = output.ToString();
                Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            }
        }

        /// <summary>What the last sub-program wrote to the console.</summary>
        public string Output { get; private set; }

        private static int Run(MethodInfo method, string[] args)
        {
            object Call() => method.Invoke(null, method.GetParameters().Length == 0 ? null : new object[] { args });
            if (method.ReturnType == typeof(int))
            {
                return (int)Call();
            }

            if (method.ReturnType == typeof(Func<int>))
            {
                return (int)Invoke("RunSubProgramWithExitCode", (Func<int>)Call());
            }

            return (int)Invoke("RunSubProgram", (Action)(() => Call()));
        }

        public bool Start()
        {
            // Mono's System.Web, asked for its HTML encoder in an AppDomain that is not the
            // process's first (the e-mail templates encode through HttpUtility), reads it from the
            // web configuration and puts that in place of the exe's configuration, so the
            // service's settings would be gone; the encoder set here needs no configuration.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            _service = new nVisionWebService();
            return _service.Start(this);
        }

        public bool Stop()
        {
            if (_stopped || _service == null) return true;
            _stopped = true;
            return _service.Stop(this);
        }

        /// <summary>
        /// Fires now, as its cron trigger does, the job of the named executable in the started
        /// service's Helpdesk in-memory scheduler.
        /// </summary>
        public void FireHelpdeskJob(string executable)
        {
            var scheduler = SchedulerRepository.Instance.Lookup("Scheduler_Helpdesk").Result;
            var job = scheduler.GetJobKeys(GroupMatcher<JobKey>.AnyGroup()).Result
                .Single(key => scheduler.GetJobDetail(key).Result.JobType.GenericTypeArguments[0].Name == executable);
            scheduler.TriggerJob(job).Wait();
        }

        public void RequestAdditionalTime(TimeSpan timeRemaining)
        {
        }

        /// <summary>
        /// Fires every job of the running service's Quartz scheduler of that name at once, as its
        /// triggers do; for each, its executable's name and "ok" or the failure, once all have run.
        /// </summary>
        public string[] FireJobs(string schedulerName)
        {
            var scheduler = SchedulerRepository.Instance.Lookup(schedulerName).Result;
            var keys = scheduler.GetJobKeys(GroupMatcher<JobKey>.AnyGroup()).Result;
            var listener = new RunListener();
            scheduler.ListenerManager.AddJobListener(listener);
            try
            {
                foreach (var key in keys)
                {
                    scheduler.TriggerJob(key).Wait();
                }

                var deadline = DateTime.UtcNow.AddMinutes(2);
                while (listener.Runs.Count < keys.Count && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(200);
                }

                return listener.Runs.Values.OrderBy(r => r).ToArray();
            }
            finally
            {
                scheduler.ListenerManager.RemoveJobListener(listener.Name);
            }
        }

        private class RunListener : IJobListener
        {
            public readonly ConcurrentDictionary<JobKey, string> Runs = new ConcurrentDictionary<JobKey, string>();

            public string Name => "test runs";

            public Task JobToBeExecuted(IJobExecutionContext context, CancellationToken token) => Task.CompletedTask;

            public Task JobExecutionVetoed(IJobExecutionContext context, CancellationToken token) => Task.CompletedTask;

            public Task JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException, CancellationToken token)
            {
                var executable = context.JobDetail.JobType.GenericTypeArguments.Single().Name;
                Runs.TryAdd(context.JobDetail.Key, executable + ": " + (jobException?.InnerException?.Message ?? jobException?.Message ?? "ok"));
                return Task.CompletedTask;
            }
        }

        public override object InitializeLifetimeService() => null;

        private static object Invoke(string name, object argument)
        {
            try
            {
                return Program.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                throw new InvalidOperationException(e.InnerException?.ToString());
            }
        }
    }
}
