// Stand-in for Metrics.NET's histogram and gauge (not served here): a histogram keeps the count,
// the last value and a sample of the most recent values, from which the CSV report takes its
// minimum, mean, maximum, deviation and percentiles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Metrics
{
    public interface Histogram
    {
        void Update(long value);
    }

    internal abstract class MetricSource
    {
        protected MetricSource(string name, Unit unit)
        {
            Name = name;
            Unit = unit;
        }

        public string Name { get; }

        public Unit Unit { get; }

        public abstract string Kind { get; }

        public abstract string[] Columns { get; }

        public abstract IEnumerable<string> Values();
    }

    internal sealed class UniformHistogram : MetricSource, Histogram
    {
        private const int SampleSize = 1028;
        private readonly Queue<long> _sample = new Queue<long>();
        private long _count;
        private long _last;

        public UniformHistogram(string name, Unit unit) : base(name, unit)
        {
        }

        public override string Kind => "Histogram";

        public override string[] Columns => new[] { "Count", "Last", "Min", "Mean", "Max", "StdDev", "Median", "75%", "95%", "98%", "99%", "99.9%", "Sample Size" };

        public void Update(long value)
        {
            lock (_sample)
            {
                _count++;
                _last = value;
                _sample.Enqueue(value);
                // Only the most recent 1028 values are kept, as a sliding window; Metrics.NET's
                // uniform reservoir instead keeps a random sample drawn from all values seen, so
                // percentiles here reflect recent values only.
                if (_sample.Count > SampleSize)
                {
                    _sample.Dequeue();
                }
            }
        }

        public override IEnumerable<string> Values()
        {
            long count, last;
            long[] values;
            lock (_sample)
            {
                count = _count;
                last = _last;
                values = _sample.OrderBy(v => v).ToArray();
            }

            var mean = values.Length == 0 ? 0 : values.Average();
            var stdDev = values.Length < 2 ? 0 : Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Length - 1));
            return new[] { count, last, values.FirstOrDefault(), mean, values.LastOrDefault(), stdDev }
                .Concat(new[] { 0.5, 0.75, 0.95, 0.98, 0.99, 0.999 }.Select(q => Quantile(values, q)))
                .Concat(new double[] { values.Length })
                .Select(v => v.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The nearest-rank value of the sorted sample.</summary>
        private static double Quantile(long[] sorted, double quantile)
        {
            return sorted.Length == 0 ? 0 : sorted[Math.Max(0, Math.Min(sorted.Length - 1, (int)Math.Ceiling(quantile * sorted.Length) - 1))];
        }
    }

    internal sealed class Gauge : MetricSource
    {
        private readonly Func<double> _value;

        public Gauge(string name, Func<double> value, Unit unit) : base(name, unit)
        {
            _value = value;
        }

        public override string Kind => "Gauge";

        public override string[] Columns => new[] { "Value" };

        public override IEnumerable<string> Values() => new[] { _value().ToString(CultureInfo.InvariantCulture) };
    }
}
