/*
 * Adds or removes an inbound Windows Firewall rule for the configured HTTP port by running netsh
 * with advfirewall arguments. AddRule and DeleteRule both build a command around
 * IHttpHostConfig.HttpPort and pass it to one helper. That helper runs netsh in a hidden window,
 * waits for it to exit and logs the exit code. Errors are logged and never thrown to the caller.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.HttpHost
{
	public class FirewallService
	{
		private readonly IHttpHostConfig _config;

		private readonly ILogger _logger;

		public FirewallService(IHttpHostConfig config, ILoggerFactory loggerFactory)
		{
			_config = config;
			_logger = loggerFactory.Get();
		}

		public void AddRule()
		{
			ExecuteCommandAsAdmin(string.Format("advfirewall firewall add rule name=\"Tallarel Helpdesk\" enable=yes profile=any action=allow dir=in protocol=tcp localport={0}",
					_config.HttpPort));
		}

		public void DeleteRule()
		{
			// The rule is matched by the same name, protocol and port that AddRule uses, so the
			// configured port must not change between the two calls.
			ExecuteCommandAsAdmin(string.Format("advfirewall firewall delete rule name=\"Tallarel Helpdesk\" protocol=tcp localport={0}",
					_config.HttpPort));
		}

		private void ExecuteCommandAsAdmin(string command)
		{
			try
			{
				// Without the Administrator role, netsh is never started: the method only logs
				// warnings and returns, and the caller gets no error.
				if (!IsAdministrator())
				{
					_logger.Warn("Tallarel Helpdesk is not running with admin privileges.");
					_logger.Warn(string.Format("For proper operation Tallarel Helpdesk requires a rule for the port {0} to be added manually.", _config.HttpPort));
					return;
				}

				_logger.Info("Tallarel Helpdesk is running with admin privileges");

				var processStartInfo = new ProcessStartInfo
				{
					WindowStyle = ProcessWindowStyle.Hidden,
					CreateNoWindow = true,
					FileName = "netsh",
					Arguments = command,
					Verb="runas"
				};

				using (var process = new Process())
				{
					process.StartInfo = processStartInfo;
					process.Start();
					process.WaitForExit();
					_logger.Info(string.Format("Executed firewall service command with exit code: {0}", process.ExitCode));
				}
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		private bool IsAdministrator()
		{

			var windowsPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
		}
	}
}
