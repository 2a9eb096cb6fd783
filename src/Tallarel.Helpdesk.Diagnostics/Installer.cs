/*
 * Registers the diagnostics services in a Windsor container according to IDiagnosticsConfig, which
 * must already be resolvable from the container when Install runs. Each logger contract gets
 * either its recording implementation or a no-op one. The Metrics library can also be set up to
 * collect system and application counters and to write CSV reports at a fixed interval.
 */
using System;
using Tallarel.Helpdesk.SignalR;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Metrics;
using Metrics.Reports;

namespace Tallarel.Helpdesk.Diagnostics
{
  public class Installer : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      IDiagnosticsConfig config = container.Resolve<IDiagnosticsConfig>();

      ISignalRConnectionsLogger signalRConnectionsLogger;
      switch (config.SignalRConnectionsLoggerType)
      {
        case SignalRConnectionsLoggerType.NullConnectionsLogger:
          signalRConnectionsLogger = new NullSignalRConnectionsLogger();
          break;
        case SignalRConnectionsLoggerType.MetricsConnectionsLogger:
          signalRConnectionsLogger = new MetricsSignalRConnectionsLogger();
          break;
        default:
          // Any enum value other than the two named ones, such as an unchecked integer cast, ends
          // installation here.
          throw new ArgumentOutOfRangeException();
      }

      // Registers the already built object, so every resolve returns this same instance.
      container.Register(Component.For<ISignalRConnectionsLogger>().Instance(signalRConnectionsLogger));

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
        // The Metrics.NET counters are grouped under contexts named System and Application.
        Metric.Config.WithAllCounters("System", "Application");
      }

      if (config.CsvReportEnabled)
      {
        Metric.Config.WithReporting(reportsConfig => reportsConfig
          .WithCSVReports(config.CsvReportPath, config.CsvReportInterval));
      }
    }
  }
}
