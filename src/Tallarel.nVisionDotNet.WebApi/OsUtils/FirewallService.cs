/*
 * Adds an inbound Windows firewall rule through netsh when the host starts, and deletes it when
 * the host stops. The rule allows TCP traffic on the configured public endpoint ports. Both steps
 * run only with administrator rights. Without those rights, start logs a warning asking for a
 * manual rule, and stop does nothing. The rule is identified only by its fixed name.
 */
using Tallarel.nVisionDotNet.Common.Api.Extensions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.WebApi.OsUtils
{
    public class FirewallService : IHostedService
    {
        private const string RuleName = "Tallarel nVision DotNet";
        private readonly NetshService _netsh;
        private readonly IReadOnlyCollection<int> _httpPorts;
        private readonly ILogger _logger;

        public FirewallService(ILoggerFactory loggerFactory, IConfiguration configuration)
        {
            _httpPorts = configuration.GetPublicEndpointPorts();
            _netsh = new NetshService(loggerFactory);
            _logger = loggerFactory.CreateLogger<FirewallService>();
        }

        /// <summary>
        /// Returns whether the process is an administrator. It logs the given warning only when it
        /// is non-empty, so callers can fail silently by passing nothing.
        /// </summary>
        private bool EnsureAdminRole(string? nonAdministratorRoleLogWarning = null)
        {
            if (_netsh.IsAdministrator())
            {
                return true;
            }

            if (!string.IsNullOrEmpty(nonAdministratorRoleLogWarning))
            {
                _logger.LogWarning(nonAdministratorRoleLogWarning);
            }

            return false;
        }

        private void AddRule()
        {
            // The ports are sorted, so {8443, 443} always gives "443,8443" for both the lookup and
            // the new rule.
            var portList = string.Join(",", _httpPorts.Order());

            if (!EnsureAdminRole(
                $"Tallarel nVision DotNet is not running with admin privileges. For proper operation Tallarel nVision DotNet requires a rule for the port(s) {portList} to be added manually."))
            {
                return;
            }

            var rule = _netsh.ExecuteCommandAsAdminAndReturnResult(
                $@"advfirewall firewall show rule name=""{RuleName}""");

            // The rule counts as current only when netsh output shows a LocalPort line with this
            // port list. Null output or a different list leads to adding a rule.
            if (rule != null &&
                Regex.IsMatch(rule, @$"LocalPort:\s+{portList}"))
            {
                return; // Rule exists
            }

            _netsh.ExecuteCommandAsAdmin(
                $"advfirewall firewall add rule name=\"{RuleName}\" enable=yes profile=any action=allow " +
                $"dir=in protocol=tcp localport={portList}");
        }

        private void DeleteRule()
        {
            if (!EnsureAdminRole())
            {
                return;
            }

            // The rule is deleted by name alone, so no port list is needed here.
            _netsh.ExecuteCommandAsAdmin(
                $"advfirewall firewall delete rule name=\"{RuleName}\"");
        }

        /// <summary>
        /// The work runs synchronously during host startup, so startup waits until netsh has
        /// finished.
        /// </summary>
        public Task StartAsync(CancellationToken cancellationToken)
        {
            AddRule();
            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            DeleteRule();
            return Task.CompletedTask;
        }
    }
}
