using System;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Turns productive time and work time into an index from 0 to 1; for example, 6 h of 8 h gives
    /// 0.75.
    /// </summary>
    public interface ITimeProductivityCalculationStrategy
    {
        /// <summary>
        /// Calculates productivity index (0-1).
        /// </summary>
        /// <param name="productiveTime"></param>
        /// <param name="workTime"></param>
        /// <returns></returns>
        double CalculateProductivityIndex(int productiveTime, int workTime);

        /// <summary>
        /// Calculates productivity index (0-1).
        /// </summary>
        /// <param name="productiveTime"></param>
        /// <param name="workTime"></param>
        /// <returns></returns>
        double CalculateProductivityIndex(long productiveTime, long workTime);

        /// <summary>
        /// Calculates productivity index (0-1).
        /// </summary>
        /// <param name="productiveTime"></param>
        /// <param name="workTime"></param>
        /// <returns></returns>
        double CalculateProductivityIndex(TimeSpan productiveTime, TimeSpan workTime);
    }
}
