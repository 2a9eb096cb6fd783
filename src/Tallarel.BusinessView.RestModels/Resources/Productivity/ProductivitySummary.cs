namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// Time breakdown over a range. The times are ints while the index is a double. Nothing here
    /// ties TotalTime to the sum of the other times, so callers must not assume they add up.
    /// </summary>
    public class ProductivitySummary
    {
        /// <summary>
        /// Gets or sets the productivity time.
        /// </summary>
        public int ProductiveTime { get; set; }

        /// <summary>
        /// Gets or sets the unproductive time.
        /// </summary>
        public int UnProductiveTime { get; set; }

        /// <summary>
        /// Gets or sets the neutral time.
        /// </summary>
        public int NeutralTime { get; set; }

        /// <summary>
        /// Gets or sets the private time.
        /// </summary>
        public int PrivateTime { get; set; }

        /// <summary>
        /// Gets or sets the away time.
        /// </summary>
        public int AwayTime { get; set; }

        /// <summary>
        /// Gets or sets the work time.
        /// </summary>
        public int WorkTime { get; set; }

        /// <summary>
        /// Gets or sets the total time.
        /// </summary>
        public int TotalTime { get; set; }

        /// <summary>
        /// Gets or sets the productivity index.
        /// </summary>
        public double ProductivityIndex { get; set; }
    }
}
