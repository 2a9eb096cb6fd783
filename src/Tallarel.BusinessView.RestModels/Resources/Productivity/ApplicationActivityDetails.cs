using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// One application or website with its time. Time is an int, so an overflow past int.MaxValue
    /// is not guarded here.
    /// </summary>
    public class ApplicationActivityDetails
    {
        /// <summary>
        /// Application or website with its productivity status
        /// </summary>
        [Required]
        public Resources.Applications.Application Application { get; set; }

        /// <summary>
        /// Determine if the item is in exception
        /// </summary>
        [Required]
        public bool IsException { get; set; }

        /// <summary>
        /// Total time of all the items
        /// </summary>
        [Required]
        public int Time { get; set; }
    }
}
