/*
 * Adapts NLog loggers to the application's ILogger interface. Get picks a logger by name, or a
 * class-named logger when no name is given, and wraps it in a private adapter. Each adapter method
 * forwards the exception and message to the NLog method of the same level.
 */
using Tallarel.nVision.Web.DomainCore.Logging;
using System;
using ILogger = Tallarel.nVision.Web.DomainCore.Logging.ILogger;

namespace Tallarel.Helpdesk.Logging
{
    public class NLogLoggerFactory : ILoggerFactory
    {
        public ILogger Get(string name = null)
        {
            // For a null or empty name, GetCurrentClassLogger names the logger after the class
            // containing this call, so all unnamed loggers share one NLog logger name.
            var logger = string.IsNullOrEmpty(name) ? NLog.LogManager.GetCurrentClassLogger() : NLog.LogManager.GetLogger(name);
            return new NLogLoggerAdapter(logger);
        }

        /// <summary>
        /// The adapter holds only the wrapped logger, and each of its methods passes straight
        /// through.
        /// </summary>
        private class NLogLoggerAdapter : ILogger
        {
            private readonly NLog.Logger _logger;

            public NLogLoggerAdapter(NLog.Logger logger)
            {
                _logger = logger;
            }

            public void Trace(Exception exception, string message)
            {
                _logger.Trace(exception, message);
            }

            public void Debug(Exception exception, string message)
            {
                _logger.Debug(exception, message);
            }

            public void Info(Exception exception, string message)
            {
                _logger.Info(exception, message);
            }

            public void Warn(Exception exception, string message)
            {
                _logger.Warn(exception, message);
            }

            public void Error(Exception exception, string message)
            {
                _logger.Error(exception, message);
            }

            public void Fatal(Exception exception, string message)
            {
                _logger.Fatal(exception, message);
            }
        }
    }
}
