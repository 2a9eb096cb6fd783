using System;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// Base shape for one time unit, identified by StartOfUnit. DateTime carries no offset, so the
    /// producer and the consumer must agree on UTC or local time. Both ActivityTime and TotalTime
    /// are present, and neither is derived from the other here.
    /// </summary>
    public class UserProductivityInTimeUnit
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
        /// Time when user left screen
        /// </summary>
        public int AwayTime { get; set; }

        /// <summary>
        /// Gets or sets the start of the time unit.
        /// </summary>
        public DateTime StartOfUnit { get; set; }

        /// <summary>
        /// Gets or sets the activity time.
        /// </summary>
        public int ActivityTime { get; set; }

        /// <summary>
        /// Gets or sets the productivity index.
        /// </summary>
        public double ProductivityIndex { get; set; }

        /// <summary>
        /// Gets or sets the total time.
        /// </summary>
        public int TotalTime { get; set; }
    }
}
