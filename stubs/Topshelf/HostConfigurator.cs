// Stand-in for Topshelf's HostConfigurator (the package is not served here): what Program.Main
// says about the service before HostFactory.Run runs it.
using System;

namespace Topshelf
{
    public class HostConfigurator
    {
        internal Func<ServiceControl> ServiceFactory { get; private set; }

        internal TimeSpan StartTimeout { get; private set; } = TimeSpan.FromSeconds(30);

        internal TimeSpan StopTimeout { get; private set; } = TimeSpan.FromSeconds(30);

        internal string ServiceName { get; private set; } = "Service";

        internal string DisplayName { get; private set; }

        internal string Description { get; private set; }

        internal Action<Exception> ExceptionCallback { get; private set; }

        internal HostLogWriter LogWriter { get; private set; } = new ConsoleLogWriter();

        public void Service<T>() where T : class, ServiceControl, new()
        {
            ServiceFactory = () => new T();
        }

        public void SetStartTimeout(TimeSpan timeout) => StartTimeout = timeout;

        public void SetStopTimeout(TimeSpan timeout) => StopTimeout = timeout;

        /// <summary>A console run has no service account: the service runs as the user who
        /// started the program.</summary>
        public void RunAsLocalSystem()
        {
        }

        public void SetDescription(string description) => Description = description;

        public void SetDisplayName(string displayName) => DisplayName = displayName;

        public void SetServiceName(string serviceName) => ServiceName = serviceName;

        /// <summary>Called with an exception that the service throws while it is created,
        /// started, stopped, or on any thread while it runs.</summary>
        public void OnException(Action<Exception> callback) => ExceptionCallback = callback;

        public void UseLogWriter(HostLogWriter logWriter) => LogWriter = logWriter;

        private sealed class ConsoleLogWriter : HostLogWriter
        {
            public void Info(string message) => Console.WriteLine(message);

            public void Error(string message, Exception exception) => Console.Error.WriteLine(message + Environment.NewLine + exception);
        }
    }
}
