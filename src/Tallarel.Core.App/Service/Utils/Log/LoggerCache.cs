/*
 * Castle DynamicProxy interceptor that memoizes a one-argument Get by logger name, so the wrapped
 * factory is asked at most once per name and later calls return the stored logger.
 */
using Tallarel.nVision.Web.DomainCore.Logging;
using Castle.DynamicProxy;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Tallarel.Core.App.Service.Utils.Log
{
    internal class LoggerCache : IInterceptor
    {
        private readonly object _lock = new object();
        private readonly IDictionary<string, ILogger> _loggers = new ConcurrentDictionary<string, ILogger>();

        public void Intercept(IInvocation invocation)
        {
            // Any other intercepted member throws InvalidOperationException.
            if (invocation.Method.Name != "Get" || invocation.Arguments.Length != 1)
            {
                throw new InvalidOperationException();
            }

            // A null name uses the factory's default name, so Get(null) and Get("default") share
            // one entry.
            var loggerName = (string)invocation.GetArgumentValue(0) ?? NLogLoggerFactory.DefaultLoggerName;
            if (!_loggers.ContainsKey(loggerName))
            {
                AddLogger(loggerName, invocation);
            }

            invocation.ReturnValue = _loggers[loggerName];
        }

        /// <summary>
        /// The outer check avoids the lock on hits. The repeat inside the lock means only one
        /// thread calls Proceed and adds a given name, since Add would throw on a duplicate key.
        /// </summary>
        private void AddLogger(string loggerName, IInvocation invocation)
        {
            lock (_lock)
            {
                if (_loggers.ContainsKey(loggerName))
                {
                    return;
                }

                invocation.Proceed();

                _loggers.Add(loggerName, (ILogger)invocation.ReturnValue);
            }
        }
    }
}
