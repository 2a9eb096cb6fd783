/*
 * Forwards each ICourierLogger call to one NLog logger, looked up by name once in the constructor,
 * using the NLog method of the same level.
 */
using System;

namespace Tallarel.Courier.Logger.NLog
{
    /// <summary>
    /// Writes the Courier log to the NLog logger of the given name.
    /// </summary>
    public class NLogAdapter : ICourierLogger
    {
        private readonly global::NLog.Logger _logger;

        public NLogAdapter(string loggerName)
        {
            _logger = global::NLog.LogManager.GetLogger(loggerName);
        }

        public void Debug(string message) => _logger.Debug(message);

        public void Error(string message) => _logger.Error(message);

        public void Error(Exception exception) => _logger.Error(exception);

        /// <summary>
        /// NLog takes the exception before the message, so the two arguments swap places here.
        /// </summary>
        public void Error(string message, Exception exception) => _logger.Error(exception, message);

        public void Info(string message) => _logger.Info(message);

        public void Trace(string message) => _logger.Trace(message);
    }
}
