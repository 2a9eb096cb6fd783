using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Groups
{
    /// <summary>
    /// One day's point for a group series. AverageTime is decimal here but int in
    /// ProductivitySummaryGroup, so fractional averages survive only in this shape.
    /// </summary>
    public class ProductivitySummaryGroupForDay
    {
        /// <summary>
        /// Gets or sets the productivity index.
        /// </summary>
        [Required]
        public decimal ProductivityIndex { get; set; }

        /// <summary>
        /// Gets or sets the average time.
        /// </summary>
        [Required]
        public decimal AverageTime { get; set; }

        /// <summary>
        /// Start of given day
        /// </summary>
        [Required]
        public DateTime StartOfUnit { get; set; }
    }
}
