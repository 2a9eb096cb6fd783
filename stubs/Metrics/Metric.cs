// Stand-in for Metrics.NET (not served here): the process-wide registry of metric contexts and its
// configuration, as the diagnostics installer and the SignalR connections logger call them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Metrics.Reports;

namespace Metrics
{
    public static class Metric
    {
        internal static readonly ConcurrentDictionary<string, MetricsContext> Contexts = new ConcurrentDictionary<string, MetricsContext>();

        public static MetricsConfig Config { get; } = new MetricsConfig();

        public static MetricsContext Context(string contextName) => Contexts.GetOrAdd(contextName, name => new MetricsContext(name));
    }

    public class MetricsConfig
    {
        private readonly List<MetricsReports> _reports = new List<MetricsReports>();

        /// <summary>Gauges of the machine (under systemContext) and of this process (under
        /// applicationContext).</summary>
        public MetricsConfig WithAllCounters(string systemContext = "System", string applicationContext = "Application")
        {
            // These gauges read Environment, Process, GC and /proc/meminfo; Metrics.NET's counters
            // are Windows performance counters, so names, units and the set of values differ.
            var system = Metric.Context(systemContext);
            system.Gauge("Processor Count", () => Environment.ProcessorCount, Unit.Custom("Processors"));
            system.Gauge("Available Memory", AvailableMemoryMegabytes, Unit.Custom("MB"));

            var application = Metric.Context(applicationContext);
            application.Gauge("Working Set", () => Process.GetCurrentProcess().WorkingSet64 / (1024.0 * 1024.0), Unit.Custom("MB"));
            application.Gauge("Private Memory", () => Process.GetCurrentProcess().PrivateMemorySize64 / (1024.0 * 1024.0), Unit.Custom("MB"));
            application.Gauge("CPU Time", () => Process.GetCurrentProcess().TotalProcessorTime.TotalSeconds, Unit.Custom("Seconds"));
            application.Gauge("Threads", () => Process.GetCurrentProcess().Threads.Count, Unit.Custom("Threads"));
            application.Gauge(".NET Heap", () => GC.GetTotalMemory(false) / (1024.0 * 1024.0), Unit.Custom("MB"));
            application.Gauge(".NET Gen 2 Collections", () => GC.CollectionCount(2), Unit.Custom("Collections"));
            return this;
        }

        public MetricsConfig WithReporting(Action<MetricsReports> reportsConfig)
        {
            var reports = new MetricsReports();
            reportsConfig(reports);
            lock (_reports)
            {
                _reports.Add(reports);
            }

            return this;
        }

        /// <summary>MemAvailable of /proc/meminfo; NaN where the machine has none.</summary>
        private static double AvailableMemoryMegabytes()
        {
            const string memInfo = "/proc/meminfo";
            var line = File.Exists(memInfo) ? File.ReadLines(memInfo).FirstOrDefault(l => l.StartsWith("MemAvailable:", StringComparison.Ordinal)) : null;
            return line == null ? double.NaN : long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) / 1024.0;
        }
    }

    public class MetricsContext
    {
        internal readonly ConcurrentDictionary<string, MetricSource> Metrics = new ConcurrentDictionary<string, MetricSource>();

        internal MetricsContext(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        /// <summary>The same name gives the same histogram.</summary>
        public Histogram Histogram(string name, Unit unit) => (Histogram)Metrics.GetOrAdd(name, n => new UniformHistogram(n, unit));

        internal void Gauge(string name, Func<double> value, Unit unit) => Metrics.GetOrAdd(name, n => new Gauge(n, value, unit));
    }

    public struct Unit
    {
        private Unit(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static Unit Custom(string name) => new Unit(name);

        public override string ToString() => Name;
    }
}
