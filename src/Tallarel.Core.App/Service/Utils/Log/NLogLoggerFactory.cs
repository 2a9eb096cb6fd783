/*
 * Creates ILogger adapters over NLog loggers; each adapter method passes the exception and message
 * unchanged to the NLog method of the same level.
 */
using Tallarel.nVision.Web.DomainCore.Logging;
using System;

namespace Tallarel.Core.App.Service.Utils.Log
{

    public class NLogLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// Internal so that LoggerCache maps a null name to the same default as Get does.
        /// </summary>
        internal const string DefaultLoggerName = "default";

        /// <summary>
        /// Each call builds a new adapter around the NLog logger of that name; a null name becomes
        /// "default".
        /// </summary>
        public ILogger Get(string name = null)
        {
            name = (name ?? DefaultLoggerName);

            return new NLogLoggerAdapter(global::NLog.LogManager.GetLogger(name));
        }

        private class NLogLoggerAdapter : ILogger
        {
            private readonly global::NLog.Logger _logger;

            public NLogLoggerAdapter(global::NLog.Logger logger)
            {
                _logger = logger;
            }


            public void Debug(Exception exception, string message)
            {
                _logger.Debug(exception, message);
            }

            public void Error(Exception exception, string message)
            {
                _logger.Error(exception, message);
            }

            public void Fatal(Exception exception, string message)
            {
                _logger.Fatal(exception, message);
            }

            public void Info(Exception exception, string message)
            {
                _logger.Info(exception, message);
            }

            public void Trace(Exception exception, string message)
            {
                _logger.Trace(exception, message);
            }

            public void Warn(Exception exception, string message)
            {
                _logger.Warn(exception, message);
            }
        }
    }
}
