using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace Tallarel.Helpdesk.InitialMigration.Tests.Start
{
    /// <summary>
    /// Runs the tool's exe as the README's start command does. Its run on a database that the
    /// service's migrations prepare is tests/Tallarel.nVision.Web.Tests/Migrations/InitialMigrationToolTests.
    /// </summary>
    public class InitialMigrationRunTests
    {
        [Fact]
        public void MissingRequiredLanguageExitsTwo()
        {
            var (exitCode, output) = Run("-m", "database");

            Assert.True(exitCode == 2, output);
            Assert.Contains("language", output);
        }

        /// <summary>
        /// The exe and its Language folder are copied next to the tests; the tool runs from there.
        /// </summary>
        static (int, string) Run(params string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { "Tallarel.Helpdesk.InitialMigration.exe" }.Concat(args)))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), "the migration tool did not finish within two minutes");
                return (process.ExitCode, output + error.Result);
            }
        }
    }
}
