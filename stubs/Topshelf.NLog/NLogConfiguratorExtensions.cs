// Stand-in for Topshelf.NLog (not served here): UseNLog sends what the host writes to NLog.
using System;
using NLog;

namespace Topshelf
{
    public static class NLogConfiguratorExtensions
    {
        public static void UseNLog(this HostConfigurator configurator)
        {
            configurator.UseLogWriter(new NLogLogWriter(LogManager.GetLogger("Topshelf")));
        }

        private sealed class NLogLogWriter : HostLogWriter
        {
            private readonly Logger _logger;

            public NLogLogWriter(Logger logger)
            {
                _logger = logger;
            }

            public void Info(string message) => _logger.Info(message);

            public void Error(string message, Exception exception) => _logger.Error(exception, message);
        }
    }
}
