namespace Tallarel.nVision.Web.DomainCore.Logging
{
    public static class LoggerFactoryExtensions
    {
        /// <summary>
        /// The logger is named after the class that logs, as NLog's class loggers are.
        /// </summary>
        public static ILogger Get<T>(this ILoggerFactory loggerFactory)
        {
            return loggerFactory.Get(typeof(T).FullName);
        }
    }
}
