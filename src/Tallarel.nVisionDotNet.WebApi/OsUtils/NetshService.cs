using System.Diagnostics;
using System.Security.Principal;

namespace Tallarel.nVisionDotNet.WebApi.OsUtils
{
    /// <summary>
    /// Runs netsh, the Windows network shell, for the firewall rule of <see cref="FirewallService"/>.
    /// Only an administrator on Windows can change the firewall; elsewhere IsAdministrator is false
    /// and no command runs.
    /// </summary>
    public class NetshService
    {
        private readonly ILogger _logger;

        public NetshService(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.CreateLogger<NetshService>();
        }

        public bool IsAdministrator()
        {
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }

            using var identity = WindowsIdentity.GetCurrent();
            return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public void ExecuteCommandAsAdmin(string arguments) => ExecuteCommandAsAdminAndReturnResult(arguments);

        /// <summary>
        /// Returns what netsh wrote, or null when it could not be run.
        /// </summary>
        public string? ExecuteCommandAsAdminAndReturnResult(string arguments)
        {
            try
            {
                using var process = Process.Start(new ProcessStartInfo("netsh", arguments)
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
                var output = process!.StandardOutput.ReadToEnd();
                process.WaitForExit();
                _logger.LogDebug("netsh {Arguments} exited with {ExitCode}", arguments, process.ExitCode);
                return output;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "netsh {Arguments} could not be run", arguments);
                return null;
            }
        }
    }
}
