using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Application
{
    /// <summary>
    /// Counts of applications by productivity level over the requested range.
    /// </summary>
    public class ApplicationStatisticsModel
    {
        /// <summary>
        ///     Count of productive applications in Overall time
        /// </summary>
        [Required]
        public int CountOfProductivityApps { get; set; }

        /// <summary>
        ///     Count of unproductive applications in Overall time
        /// </summary>
        [Required]
        public int CountOfUnProductiveApps { get; set; }

        /// <summary>
        ///     Count of neutral applications in Overall time
        /// </summary>
        [Required]
        public int CountOfNeutralApps { get; set; }
    }
}
