using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Groups
{
    /// <summary>
    /// Per-group productivity figure. Required on these value types only rejects null, so an
    /// omitted value still arrives as 0.
    /// </summary>
    public class ProductivitySummaryGroup
    {
        /// <summary>
        /// Gets or sets the Id of the group.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the productivity index.
        /// </summary>
        [Required]
        public decimal ProductivityIndex { get; set; }

        /// <summary>
        /// Gets or sets the average time.
        /// </summary>
        [Required]
        public int AverageTime { get; set; }
    }
}
