/*
 * Registers the diagnostics loggers in the Windsor container and sets up Metrics.NET counters and
 * reporting, all driven by IDiagnosticsConfig. The config is resolved from this same container, so
 * it must be registered before this installer runs. The SignalR connections logger is built here
 * and registered as a fixed instance. The REST and courier loggers are registered as singletons,
 * each as either the in-memory or the null implementation depending on its flag.
 */
using Tallarel.nVision.Web.SignalR;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Metrics;
using System;

namespace Tallarel.nVision.Web.Diagnostics
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            var config = container.Resolve<IDiagnosticsConfig>();

            ISignalRConnectionsLogger newConnectionsLogger;

            switch (config.SignalRConnectionsLoggerType)
            {
                case SignalRConnectionsLoggerType.NullConnectionsLogger:
                    newConnectionsLogger = new NullSignalRConnectionsLogger();
                    break;

                case SignalRConnectionsLoggerType.MetricsConnectionsLogger:
                    newConnectionsLogger = new MetricsSignalRConnectionsLogger();
                    break;

                default:
                    // Any enum value other than the two handled ones stops installation with this
                    // exception.
                    throw new ArgumentOutOfRangeException();
            }

            container.Register(Component.For<ISignalRConnectionsLogger>().Instance(newConnectionsLogger));

            if (config.EnableRestLogger)
            {
                container.Register(Component.For<IRestLogger>().ImplementedBy<InMemoryRestLogger>().LifestyleSingleton());
            }
            else
            {
                container.Register(Component.For<IRestLogger>().ImplementedBy<NullRestLogger>().LifestyleSingleton());
            }

            if (config.EnableCourierLogger)
            {
                container.Register(Component.For<ICourierInterceptorLogger>().ImplementedBy<InMemoryCourierInterceptorLogger>().LifestyleSingleton());
            }
            else
            {
                container.Register(Component.For<ICourierInterceptorLogger>().ImplementedBy<NullCourierInterceptorLogger>().LifestyleSingleton());
            }

            if (config.SystemAndApplicationMetrics)
            {
                // Adds the library's built-in counters under the two given context names.
                Metric.Config.WithAllCounters("System", "Application");
            }

            if (config.CsvReportEnabled)
            {
                Metric.Config.WithReporting(reportsConfig =>
                {
                    // Writes CSV reports to CsvReportPath every CsvReportInterval.
                    reportsConfig.WithCSVReports(config.CsvReportPath, config.CsvReportInterval);
                });
            }
        }
    }
}
