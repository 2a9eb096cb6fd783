// Stand-in for Metrics.NET's reports (not served here): WithCSVReports appends, every interval,
// one line per metric to "<context>.<metric>.<kind>.csv" in the given folder, with a header line
// when the file is new.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Metrics.Reports
{
    public class MetricsReports
    {
        private readonly List<Timer> _timers = new List<Timer>();

        public MetricsReports WithCSVReports(string directory, TimeSpan interval)
        {
            _timers.Add(new Timer(_ => WriteCsv(directory), null, interval, interval));
            return this;
        }

        private static void WriteCsv(string directory)
        {
            try
            {
                AppendLines(directory);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // A report that cannot be written now is tried again at the next interval.
                Console.Error.WriteLine("Metrics CSV report not written to " + directory + ": " + e.Message);
            }
        }

        private static void AppendLines(string directory)
        {
            Directory.CreateDirectory(directory);
            var now = DateTime.Now;
            foreach (var context in Metric.Contexts.Values)
            {
                foreach (var metric in context.Metrics.Values)
                {
                    var name = string.Join("_", (context.Name + "." + metric.Name + "." + metric.Kind).Split(Path.GetInvalidFileNameChars()));
                    var path = Path.Combine(directory, name + ".csv");
                    var lines = new List<string>();
                    if (!File.Exists(path))
                    {
                        lines.Add(string.Join(",", new[] { "Date", "Ticks" }.Concat(metric.Columns).Concat(new[] { "Unit" })));
                    }

                    lines.Add(string.Join(",", new[] { now.ToString("o", CultureInfo.InvariantCulture), now.Ticks.ToString(CultureInfo.InvariantCulture) }
                        .Concat(metric.Values()).Concat(new[] { metric.Unit.Name })));
                    File.AppendAllLines(path, lines);
                }
            }
        }
    }
}
