/*
 * Computes a productivity index as productive time divided by work time, for int, long or TimeSpan
 * inputs, and returns 0 when work time is zero or negative.
 */
using System;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Strategy class to calculate productivity as index of productive time to total work time
    /// </summary>
    public class TimeProductivityCalculationStrategy : ITimeProductivityCalculationStrategy
    {
        public double CalculateProductivityIndex(int productiveTime, int workTime)
        {
            // Example: 1800 of 3600 gives 0.5, and the cast to double keeps the fraction that
            // integer division would drop.
            if(workTime>0)
                return (double)productiveTime / workTime;
            return 0;
        }

        public double CalculateProductivityIndex(long productiveTime, long workTime)
        {
            if (workTime > 0)
                return (double)productiveTime / workTime;
            return 0;
        }

        public double CalculateProductivityIndex(TimeSpan productiveTime, TimeSpan workTime)
        {
            // Fractional seconds count here.
            if (workTime.TotalSeconds > 0)
                return productiveTime.TotalSeconds / workTime.TotalSeconds;
            return 0;
        }
    }
}
