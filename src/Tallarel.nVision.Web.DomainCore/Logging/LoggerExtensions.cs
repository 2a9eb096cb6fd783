/*
 * Adds one-argument overloads for every ILogger level, each forwarding to the two-argument method
 * with null in the slot that was left out.
 */
using System;

namespace Tallarel.nVision.Web.DomainCore.Logging
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Example: logger.Fatal(ex) calls logger.Fatal(ex, null), so the implementation receives a
        /// null message.
        /// </summary>
        public static void Fatal(this ILogger logger, Exception ex)
        {
            logger.Fatal(ex, null);
        }

        /// <summary>
        /// A message-only entry reaches the logger with a null exception.
        /// </summary>
        public static void Fatal(this ILogger logger, string message)
        {
            logger.Fatal(null, message);
        }

        /// <summary>
        /// A bare null literal fits both the Exception and the string overload, so a call such as
        /// logger.Error(null) is ambiguous and does not compile.
        /// </summary>
        public static void Error(this ILogger logger, Exception ex)
        {
            logger.Error(ex, null);
        }

        public static void Error(this ILogger logger, string message)
        {
            logger.Error(null, message);
        }

        public static void Warn(this ILogger logger, Exception ex)
        {
            logger.Warn(ex, null);
        }

        public static void Warn(this ILogger logger, string message)
        {
            logger.Warn(null, message);
        }

        public static void Info(this ILogger logger, string message)
        {
            logger.Info(null, message);
        }

        public static void Info(this ILogger logger, Exception ex)
        {
            logger.Info(ex, null);
        }

        public static void Debug(this ILogger logger, Exception ex)
        {
            logger.Debug(ex, null);
        }

        public static void Debug(this ILogger logger, string message)
        {
            logger.Debug(null, message);
        }

        public static void Trace(this ILogger logger, Exception ex)
        {
            logger.Trace(ex, null);
        }

        public static void Trace(this ILogger logger, string message)
        {
            logger.Trace(null, message);
        }
    }
}
