/*
 * Checks the configuration editor against real files. The constructor writes a minimal executable,
 * its config and Global.config into a fresh temporary folder. InProcess runs one step at a time in
 * a new domain configured with that executable's config. Each domain is unloaded after its step,
 * so the next step reads the files as the previous one left them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.Configuration;
using Tallarel.nVision.Web.Configuration.Interoperability;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Core
{
    /// <summary>
    /// config:set and config:get edit the files next to the running exe, and the service reads
    /// them at its next start. Each step runs in its own AppDomain, set up as a process of an exe
    /// whose config names Global.config as its appSettings file.
    /// </summary>
    public class ConfigEditTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nvision-config-" + Guid.NewGuid().ToString("N"));

        public ConfigEditTests()
        {
            Directory.CreateDirectory(_folder);
            var name = new AssemblyName("host");
            // Emits an executable whose Main only returns; it exists so a domain can run it as its
            // entry assembly.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, _folder);
            var type = assembly.DefineDynamicModule("host", "host.exe").DefineType("Host");
            type.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public).GetILGenerator().Emit(OpCodes.Ret);
            assembly.SetEntryPoint(type.CreateType().GetMethod("Main"));
            assembly.Save("host.exe");
            // The exe config points appSettings at Global.config and holds a Helpdesk connection
            // string with Host=old, which the first test expects to disappear.
            File.WriteAllText(Path.Combine(_folder, "host.exe.config"),
                "<configuration><appSettings file=\"Global.config\" /><connectionStrings><add name=\"Helpdesk\" connectionString=\"Host=old\" /></connectionStrings></configuration>");
            // Global.config starts with DB_server set to x; the refusal test checks that this
            // value is untouched.
            File.WriteAllText(Path.Combine(_folder, "Global.config"), "<appSettings><add key=\"DB_server\" value=\"x\" /></appSettings>");
        }

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public void SetDbValue_IsStoredEncrypted_ReadBackAndRebuildsTheConnectionString()
        {
            // Only the first Set result is kept: the value as stored, which must differ from the
            // input and decrypt back to it.
            var stored = InProcess(nameof(Steps.Set), "DB_server", "db.example.test");
            InProcess(nameof(Steps.Set), "DB_port", "5433");
            InProcess(nameof(Steps.Set), "DB_database", "nvision");
            InProcess(nameof(Steps.Set), "DB_user_name", "tallarel");
            InProcess(nameof(Steps.Set), "DB_password", "secret");

            Assert.NotEqual("db.example.test", stored);
            Assert.Equal("db.example.test", stored.Decrypt());
            Assert.DoesNotContain("Host=old", File.ReadAllText(Path.Combine(_folder, "host.exe.config")));
            // Runs in a fresh domain after all five Set steps, so it reads the files with every
            // value in place.
            var connectionString = InProcess(nameof(Steps.ConnectionString), null, null);
            Assert.Contains("Host=db.example.test", connectionString);
            Assert.Contains("Port=5433", connectionString);
            Assert.Contains("Password=secret", connectionString);
        }

        [Fact]
        public void Set_RefusesANameOutsideTheAllowList()
        {
            var error = Assert.ThrowsAny<Exception>(() => InProcess(nameof(Steps.Set), "DB_schema", "x"));

            Assert.Contains("not configurable", error.Message);
            // The value x still in Global.config shows that the refused call wrote nothing.
            Assert.Contains("value=\"x\"", File.ReadAllText(Path.Combine(_folder, "Global.config")));
        }

        private string InProcess(string step, string name, string value)
        {
            // ApplicationBase stays the test directory so Steps and its dependencies load, while
            // ConfigurationFile makes host.exe.config the domain's configuration.
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(_folder, "host.exe.config")
            };
            var domain = AppDomain.CreateDomain("config", null, setup);
            try
            {
                // Running host.exe first gives the new domain host.exe as its entry assembly
                // before Steps is created there.
                domain.ExecuteAssembly(Path.Combine(_folder, "host.exe"));
                // Steps derives from MarshalByRefObject, so this returns a proxy and its methods
                // run inside the new domain.
                var steps = (Steps)domain.CreateInstanceAndUnwrap(typeof(Steps).Assembly.FullName, typeof(Steps).FullName);
                return step == nameof(Steps.Set) ? steps.Set(name, value) : steps.ConnectionString();
            }
            finally
            {
                // Unloading in finally discards the domain even when a step throws, as the refusal
                // test expects it to.
                AppDomain.Unload(domain);
            }
        }

        public class Steps : MarshalByRefObject
        {
            /// <summary>
            /// What config:set then config:get do.
            /// </summary>
            public string Set(string name, string value)
            {
                var edit = new ExternalConfigEdit();
                edit.Set(name, value);
                return edit.Get(name);
            }

            /// <summary>
            /// Builds the connection string from the settings the earlier steps stored.
            /// </summary>
            public string ConnectionString() => new IoRdbmsConfig().ToConnectionString(ConnectionOriginType.User);
        }
    }
}
