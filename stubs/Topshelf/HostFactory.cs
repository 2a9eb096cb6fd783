// Stand-in for Topshelf's HostFactory (the package is not served here): runs the service in the
// console, as Topshelf does when started from a command line: start, run until SIGTERM or
// Ctrl+C (SIGINT), stop.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Topshelf
{
    public static class HostFactory
    {
        /// <summary>
        /// This stub reads no command-line arguments, so it always runs the service in the console
        /// until a stop signal. Topshelf's HostFactory.Run parses them and can also install,
        /// uninstall, start or stop the program as a Windows service.
        /// </summary>
        public static TopshelfExitCode Run(Action<HostConfigurator> configure)
        {
            var config = new HostConfigurator();
            configure(config);
            var log = config.LogWriter;
            var name = config.DisplayName ?? config.ServiceName;
            log.Info("Configuration Result: " + config.ServiceName + " (" + name + "), " + config.Description);

            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                log.Error("An unhandled exception reached the host", e.ExceptionObject as Exception);
                config.ExceptionCallback?.Invoke(e.ExceptionObject as Exception);
            };

            using (var stopSignal = new StopSignal())
            {
                ServiceControl service;
                var host = new ConsoleHostControl(log, name, config.StartTimeout);
                try
                {
                    service = config.ServiceFactory();
                    log.Info("Starting " + name);
                    if (!host.Start(service))
                    {
                        log.Error("The service " + name + " did not start", null);
                        return TopshelfExitCode.ServiceControlRequestFailed;
                    }
                }
                catch (Exception e)
                {
                    log.Error("The service " + name + " failed to start", e);
                    config.ExceptionCallback?.Invoke(e);
                    return TopshelfExitCode.StartServiceFailed;
                }

                log.Info("The " + name + " service is now running, press Control+C to exit.");
                stopSignal.Wait();
                log.Info("Stop requested, stopping the " + name + " service.");
                try
                {
                    var stop = Task.Run(() => service.Stop(host));
                    if (!stop.Wait(config.StopTimeout))
                    {
                        log.Error("The service " + name + " did not stop within " + config.StopTimeout, null);
                        return TopshelfExitCode.StopServiceFailed;
                    }

                    if (!stop.Result)
                    {
                        log.Error("The service " + name + " refused to stop", null);
                        return TopshelfExitCode.ServiceControlRequestFailed;
                    }
                }
                catch (AggregateException e)
                {
                    log.Error("The service " + name + " failed to stop", e.InnerException);
                    config.ExceptionCallback?.Invoke(e.InnerException);
                    return TopshelfExitCode.StopServiceFailed;
                }

                log.Info("The " + name + " service has stopped.");
                return TopshelfExitCode.Ok;
            }
        }

        /// <summary>Nothing waits on a console start, so a start past its deadline is reported,
        /// not cut short.</summary>
        private sealed class ConsoleHostControl : HostControl
        {
            private readonly HostLogWriter _log;
            private readonly string _name;
            private readonly TimeSpan _startTimeout;
            private Timer _deadline;

            public ConsoleHostControl(HostLogWriter log, string name, TimeSpan startTimeout)
            {
                _log = log;
                _name = name;
                _startTimeout = startTimeout;
            }

            public bool Start(ServiceControl service)
            {
                using (_deadline = new Timer(_ => _log.Info("The service " + _name + " is still starting after its start timeout."), null, _startTimeout, Timeout.InfiniteTimeSpan))
                {
                    return service.Start(this);
                }
            }

            public void RequestAdditionalTime(TimeSpan timeRemaining)
            {
                try
                {
                    _deadline?.Change(timeRemaining, Timeout.InfiniteTimeSpan);
                }
                catch (ObjectDisposedException)
                {
                    // The start has already finished.
                }
            }
        }

        /// <summary>Set by SIGTERM or SIGINT. Under Mono the signals come through Mono.Posix's
        /// UnixSignal (SIGTERM does not reach managed code otherwise); elsewhere Ctrl+C comes as
        /// Console.CancelKeyPress.</summary>
        private sealed class StopSignal : IDisposable
        {
            private const string MonoPosix = ", Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
            private readonly ManualResetEventSlim _stop = new ManualResetEventSlim();

            public StopSignal()
            {
                var unixSignal = Type.GetType("Mono.Unix.UnixSignal" + MonoPosix);
                var signum = Type.GetType("Mono.Unix.Native.Signum" + MonoPosix);
                if (unixSignal == null || signum == null)
                {
                    Console.CancelKeyPress += OnCancelKeyPress;
                    return;
                }

                foreach (var name in new[] { "SIGTERM", "SIGINT" })
                {
                    var signal = (WaitHandle)Activator.CreateInstance(unixSignal, Enum.Parse(signum, name));
                    new Thread(() =>
                    {
                        signal.WaitOne();
                        _stop.Set();
                    }) { IsBackground = true, Name = name }.Start();
                }
            }

            public void Wait() => _stop.Wait();

            public void Dispose() => Console.CancelKeyPress -= OnCancelKeyPress;

            private void OnCancelKeyPress(object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                _stop.Set();
            }
        }
    }
}
