namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// Group-level totals. The summary comments give the productive and away times in seconds;
    /// nothing here states a unit for TotalActivityTime or WorkTime.
    /// </summary>
    public class ProductivityGroupSummaryViewModel
    {
        /// <summary>
        /// Productive time in seconds
        /// </summary>
        public int ProductiveTime { get; set; }

        /// <summary>
        /// Away time in seconds
        /// </summary>
        public int AwayTime { get; set; }

        /// <summary>
        /// Total activity time
        /// </summary>
        public int TotalActivityTime { get; set; }

        /// <summary>
        /// Work time
        /// </summary>
        public int WorkTime { get; set; }

        /// <summary>
        /// Index points
        /// </summary>
        public double Index { get; set; }
    }
}
